using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Configuracao do sistema: modo do teclado, inicio em kiosk, PIX, e a configuracao do pais (icone do kiosk,
/// apps, moeda) escolhida pelo PlayerPrefs "Country". Fica no objeto central que a cena "Start" cria uma vez.
/// </summary>
public class SystemConfig : MonoBehaviour
{
    [Serializable]
    public class AppConfig
    {
        public Sprite Icon;
        public string Url;
    }

    [Serializable]
    public class CountryConfig
    {
        public string Country;
        public Sprite KioskIcon;
        public string CurrencySymbol;
        public List<AppConfig> AppConfigs = new List<AppConfig>();
    }

    public static SystemConfig Instance;

    public bool KioskStart;
    /// <summary>0: tecla P poe credito; 1 e 2: teclas 1-7 com os valores de cada interface.</summary>
    public int InterfaceMode;
    public bool pixChecked;
    public bool pixEnabled;

    public List<CountryConfig> countryConfigs = new List<CountryConfig>();
    [SerializeField] float timePrice;

    public event Action<CountryConfig> OnCountryUpdate;
    public event Action<float> OnTimePriceUpdate;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>A do pais gravado em "Country"; a primeira da lista quando nao ha.</summary>
    public CountryConfig CurrentCountryConfig
    {
        get
        {
            string pais = PlayerPrefs.GetString("Country", string.Empty);
            return countryConfigs.Find(c => c.Country == pais) ?? (countryConfigs.Count > 0 ? countryConfigs[0] : null);
        }
    }

    public float TimePrice
    {
        get { return timePrice; }
        set
        {
            timePrice = value;
            if (OnTimePriceUpdate != null) OnTimePriceUpdate(value);
        }
    }
}
