/*
 * An admin panel that shows money counters as pt-BR currency rows, each with a balance and a
 * payout percentage. Start builds the Database, sets the static Instance and subscribes to
 * GlobalDatabase credit updates, so every credit change re-runs UpdateInfo whether or not the
 * panel is visible. OnDestroy removes that subscription. UpdateInfo points the Database at a base
 * chosen by Configs.Instance.isRoulette, refreshes the ID label and then fills the rows from two
 * sources: PlayerPrefs integers and the Database totals. All amounts are integer cents, divided by
 * 100 only when they are formatted.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdmScreen : MonoBehaviour
{
    public GameObject uiScr;
    public Text[] txtIn;
    public Text[] txtOut;
    public Text[] txtBalance;
    public Text txtID;

    public static AdmScreen Instance;

    /// <summary>
    /// Set in OnEnable, which Unity runs before Start, so cash always has a culture when it
    /// formats.
    /// </summary>
    CultureInfo cultureInfo;
    Database database;

    string nBase = "";

    private string baseEsportiva = "roulette";

    private string baseCassino = "hallo";

    private const string nBaseEsportiva = "roulette";

    float ap = 0;
    float pr = 0;

    void Start()
    {
        // The Database starts on the casino base; UpdateInfo may switch its nBase later.
        database = new Database(baseCassino);

        database.GetAdmin();
        Instance = this;
        GlobalDatabase.Instance.OnCreditsUpdate += Instance_OnCreditsUpdate;
    }

    void OnEnable()
    {
        cultureInfo = new CultureInfo("pt-BR");
    }

    void OnDestroy()
    {
        // The null check lets this object be destroyed when no GlobalDatabase instance exists.
        if (GlobalDatabase.Instance != null)
            GlobalDatabase.Instance.OnCreditsUpdate -= Instance_OnCreditsUpdate;
    }

    void UpdateInfo()
    {
        // nBase must be set before GetAdmin so the reload reads the chosen base.
        if (Configs.Instance.isRoulette == false)
        {
            database.nBase = baseCassino;
            database.GetAdmin();
        }
        else
        {
            database.nBase = baseEsportiva;
            database.GetAdmin();
        }

        txtID.text = "ID: " + GlobalDatabase.Instance.DeviceID;

        UpdateAdmScreen();
    }

    /// <summary>
    /// The key is the prefix joined to the account name, so ("roulette", "Entrada") reads
    /// "rouletteEntrada" and an empty prefix reads "Entrada"; a missing key gives 0.
    /// </summary>
    private static int GetAdmValue(string admBy, string account)
    {
        return PlayerPrefs.GetInt(admBy + account, 0);
    }

    private void SetText(Text[] list, int index, string value)
    {
        // Rows this panel does not have are skipped silently, so layouts with fewer Text fields
        // still work.
        if (list == null || index >= list.Length || list[index] == null)
            return;

        // In the Brinde scene, the currency symbol and both separators are removed, leaving the
        // digits and any spacing.
        if (SceneManager.GetActiveScene().name == "Brinde")
        {
            value = value
                .Replace("R$", string.Empty)
                .Replace(".", string.Empty)
                .Replace(",", string.Empty);
        }

        list[index].text = value;
    }

    #region Valores formatados
    /// <summary>
    /// Example: 1250 cents becomes 12.5 and formats as R$ 12,50.
    /// </summary>
    string cash(float val)
    {
        float value = val / 100f;
        return value.ToString("C", cultureInfo);
    }

    string nBalance(float valorfeito, float valorpago)
    {
        // With zero input the percentage stays 0 instead of dividing by zero.
        float percent = 0;
        if (valorfeito > 0)
            percent = (valorpago / valorfeito) * 100;

        // Example: in 20000 and out 15000 give R$ 50,00 (%Pgto: 75%).
        return cash(valorfeito - valorpago) + " (%Pgto: " + System.Math.Round((double)percent, 2) + "%)";
    }

    void RefreshDashboard()
    {

    }
    #endregion

    float porcent()
    {
        ap = PlayerPrefs.GetInt("EvbeVia-Apostado");
        pr = PlayerPrefs.GetInt("EvbeVia-Premiado");
        return (pr / ap);
    }

    void UpdateAdmScreen()
    {
        database.GetAdmin();

        float imoney = GetAdmValue(String.Empty, "Entrada");
        float omoney = GetAdmValue(String.Empty, "Saida");
        float ipartial = GetAdmValue(String.Empty, "EntradaParcial");
        float opartial = GetAdmValue(String.Empty, "SaidaParcial");

        float imoneyCash = GetAdmValue("roulette", "Entrada");
        float omoneyCash = GetAdmValue("roulette", "Saida");

        var totalInMoney = imoney + imoneyCash;
        var totalOutMoney = omoney + omoneyCash;

        float ambScr = database.GetApostado();
        float apbScr = database.GetPremiado();

        // With five or more rows, row 0 shows only the unprefixed totals because row 4 holds the
        // combined ones; with fewer rows, row 0 shows the combined totals.
        var isAux = txtIn != null && txtIn.Length >= 5;

        var totalIn = isAux ? imoney : totalInMoney;
        var totalOut = isAux ? omoney : totalOutMoney;

        // Rows: 0 overall, 1 partial, 2 Database totals, 3 roulette-prefixed counters, 4
        // unprefixed plus roulette.
        SetText(txtIn, 0, cash(totalIn));
        SetText(txtOut, 0, cash(totalOut));
        SetText(txtBalance, 0, nBalance((float)totalIn, (float)totalOut));

        SetText(txtIn, 1, cash(ipartial));
        SetText(txtOut, 1, cash(opartial));
        SetText(txtBalance, 1, nBalance(ipartial, opartial));

        SetText(txtIn, 2, cash(ambScr));
        SetText(txtOut, 2, cash(apbScr));
        SetText(txtBalance, 2, nBalance(ambScr, apbScr));

        SetText(txtIn, 3, cash(imoneyCash));
        SetText(txtOut, 3, cash(omoneyCash));
        SetText(txtBalance, 3, nBalance(imoneyCash, omoneyCash));

        SetText(txtIn, 4, cash(totalInMoney));
        SetText(txtOut, 4, cash(totalOutMoney));
        SetText(txtBalance, 4, nBalance(totalInMoney, totalOutMoney));
    }

    public void showAdm()
    {
        // The panel cannot be toggled in the Login or Start scenes or while PixManager.PixAberto
        // is true.
        if (SceneManager.GetActiveScene().name == "Login" || SceneManager.GetActiveScene().name == "Start" || PixManager.PixAberto == true)
            return;

        uiScr.SetActive(!uiScr.activeInHierarchy);

        // Data is reloaded only when the toggle has just opened the panel.
        if (uiScr.activeInHierarchy)
        {
            UpdateInfo();
        }
    }
    void Update()
    {

    }

    private void Instance_OnCreditsUpdate(int value)
    {
        UpdateInfo();
    }
}
