/*
 * On each enable, fills txtCoin with the current game coin value as a culture-formatted number
 * without the currency symbol, or "M" when the value is -1. GetCountry picks the culture first,
 * and valorFormatado then scales the raw value according to Configs.Instance.cfgMoeda.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class AutoCreditVal : MonoBehaviour
{
    public Text txtCoin;

    CultureInfo cultureInfo;

    private void OnEnable()
    {
        // This default is replaced right away by GetCountry.
        cultureInfo = new CultureInfo("pt-BR");
        GetCountry();
        txtCoin.text = dispCoin();
    }

    private string dispCoin()
    {
        if (variaveis.CurrentGameCoin == -1)
        {
            // A CurrentGameCoin of -1 is shown as the letter M instead of an amount.
            return "M";
        }
        else
        {
            // Example: 500 under pt-BR formats as R$ 5,00, and removing the symbol leaves the
            // number with its spacing.
            return valorFormatado((int)variaveis.CurrentGameCoin).Replace(cultureInfo.NumberFormat.CurrencySymbol, string.Empty);
        }
    }
    public string valorFormatado(int valor)
    {
        // For cfgMoeda 188 or 47 the value is multiplied by 10 (500 gives 5000); otherwise it is
        // treated as cents (500 gives 5.00).
        if (Configs.Instance.cfgMoeda == 188 || Configs.Instance.cfgMoeda == 47)
        {
            return (((double)(valor * 10f)).ToString("C", cultureInfo));
        }
        else
        {
            return (((double)(valor / 100f)).ToString("C", cultureInfo));
        }
    }
    private void GetCountry()
    {
        string num = PlayerPrefs.GetString("Country", string.Empty);
        if (num == "Brazil")
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("pt-BR");
        }
        else if (num == "Portugal")
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("pt-PT");
        }
        else if (num == "Spain")
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("es-ES");
        }
        else if (num == "France")
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("fr-FR");
        }
        else if (num == "England")
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("en-GB");
        }
        else if (num == "Germany")
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("de-DE");
        }

        //esportiva
        if (Configs.Instance.cfgMoeda == 188)
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("es-PY");
        }
        else if (Configs.Instance.cfgMoeda == 47)
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("es-CL");
        }
        else if (Configs.Instance.cfgMoeda == 69)
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("en-US");
        }
        else
        {
            cultureInfo = CultureInfo.CreateSpecificCulture("pt-BR");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
