/*
 * Sets up the kiosk main screen and keeps its icon, price and app buttons in step with the active
 * country configuration. Start keeps the screen awake, forces 800x600 landscape, collects the
 * AppButtonUI children of appButtonsParent, subscribes to SystemConfig country and time-price
 * events, and fills the UI once. OnDestroy removes both handlers. When the PlayerPrefs flag
 * "SendZeros" is 1, a coroutine zeroes the local counters and reports zero readings to the server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using OPS.Obfuscator.Attribute;

[DoNotObfuscateClass]
public class MainUI : MonoBehaviour {

    public Text txtID;

    [SerializeField] Image kioskImage;
    [SerializeField] Text priceText;
    [SerializeField] Transform appButtonsParent;
    List<AppButtonUI> appButtons;

    void Start ()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        ScreenHelper.SetResolution(800, 600);
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        appButtons = new List<AppButtonUI>();
        // The list follows the child order under appButtonsParent, and UpdateAll pairs it by index
        // with the country's AppConfigs.
        for (int i = 0 ; i < appButtonsParent.childCount ; ++i) appButtons.Add(appButtonsParent.GetChild(i).GetComponent<AppButtonUI>()); 

        SystemConfig.Instance.OnCountryUpdate += OnCountryUpdate;
        SystemConfig.Instance.OnTimePriceUpdate += OnTimePriceUpdate;
        // Fills the UI from the current config straight away, so it is right before any update
        // event arrives.
        UpdateAll(SystemConfig.Instance.CurrentCountryConfig);

        if (PlayerPrefs.GetInt("SendZeros", 0) == 1) {
            StartCoroutine(sendZero());
        }
    }


    /// <summary>
    /// All four readings are sent as literal zeros. The flag is cleared only when a response
    /// arrives, so a failed request leaves it at 1 and the reset runs again on the next Start.
    /// </summary>
    IEnumerator sendZero() {
        GlobalDatabase.Instance.ZeraGeral();
        GlobalDatabase.Instance.ClearVirtual(new Database("roulette"));
        GlobalDatabase.Instance.ClearVirtual(new Database("hallo"));
        int entrada = 0;
        int saida = 0;
        int entradaVirtual = 0;
        int saidaVirtual = 0;
        print("entrada: " + GlobalDatabase.Instance.Entrada + " ev: " + GlobalDatabase.Instance.EntradaVirtual);
        string url = Configs.Instance.Server.Address +
            "sendleiturarealtime.php?idprod=" + GlobalDatabase.Instance.DeviceID
            + "&entrada=" + entrada + "&saida=" + saida + "&entrada_virtual=" + entradaVirtual + "&saida_virtual=" + saidaVirtual;

        Debug.Log(new System.Uri(url));
        BestHTTP.HTTPRequest req = new BestHTTP.HTTPRequest(new System.Uri(url));

        // Suspends the coroutine until the BestHTTP request finishes or fails.
        yield return req.Send();
        if(req.Response != null) {
            Debug.LogError("Tablete zerardo e resetado manualmente etapa 2");
            PlayerPrefs.SetInt("SendZeros", 0);
            PlayerPrefs.Save();
        }
    }


    private void OnEnable() {
        txtID.text = "ID: " + GlobalDatabase.Instance.DeviceID;
    }

    private void OnDestroy() {
        SystemConfig.Instance.OnCountryUpdate -= OnCountryUpdate;
        SystemConfig.Instance.OnTimePriceUpdate -= OnTimePriceUpdate;
    }

    private void OnCountryUpdate(SystemConfig.CountryConfig config) {
        UpdateAll(config);
    }

    private void UpdateAll(SystemConfig.CountryConfig config) {
        UpdateTimePrice();

        kioskImage.sprite = config.KioskIcon;
        var cfgs = config.AppConfigs;
        // Only the shorter of the two lists is used. For example, with 6 buttons and 4 configs,
        // buttons 4 and 5 keep whatever icon and URL they had before.
        for (int i = 0, count = Mathf.Min(appButtons.Count, cfgs.Count) ; i < count ; ++i) {
            appButtons[i].Icon = cfgs[i].Icon;
            appButtons[i].Url = cfgs[i].Url;
        }
    }

    private void OnTimePriceUpdate(float time) {
        if (priceText.text != null) UpdateTimePrice();
    }

    /// <summary>Texto fixo de preco no kiosk (cifra atual + valor). Nao e alterado quando ha um SaldoSessaoUI na cena.</summary>
    private void UpdateTimePrice() {
        if (FindObjectOfType<SaldoSessaoUI>() != null) return;
        // Any exception, such as a missing country config, is swallowed and the price text stays
        // unchanged. Example: symbol "R$" with TimePrice 2.5 shows "R$2.50".
        try {
            if (priceText.text != null) {
                priceText.text = string.Format("{0}{1:F2}", SystemConfig.Instance.CurrentCountryConfig.CurrencySymbol, SystemConfig.Instance.TimePrice);
            }
        } catch {}
    }
}
