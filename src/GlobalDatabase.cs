using System;
using UnityEngine;

/// <summary>
/// Os creditos e os medidores do gabinete, comuns a todos os jogos. Fica no objeto central que a cena
/// "Start" cria uma vez (DontDestroyOnLoad). Os medidores ficam no PlayerPrefs com o prefixo baseName
/// ("Entrada", "Saida", "EntradaParcial", ... que o AdmScreen le).
/// </summary>
public class GlobalDatabase : MonoBehaviour
{
    public static GlobalDatabase Instance;

    /// <summary>Prefixo dos medidores do jogo aberto (vazio = base padrao).</summary>
    public string baseName = string.Empty;

    public bool RoletaMulti;

    public event Action<int> OnCreditsUpdate;

    /// <summary>Avisado a cada pagamento (os medidores de saida mudaram, os creditos ja estao zerados).</summary>
    public event Action OnLeituraUpdate;

    public string DeviceID { get; private set; }

    void Awake()
    {
        Instance = this;
        DeviceID = SystemInfo.deviceUniqueIdentifier;
    }

    public int Credits
    {
        get { return PlayerPrefs.GetInt("Credits", 0); }
        set
        {
            PlayerPrefs.SetInt("Credits", value);
            PlayerPrefs.Save();
            if (OnCreditsUpdate != null) OnCreditsUpdate(value);
        }
    }

    public int Entrada { get { return Get("Entrada"); } }
    public int Saida { get { return Get("Saida"); } }
    public int EntradaParcial { get { return Get("EntradaParcial"); } }
    public int SaidaParcial { get { return Get("SaidaParcial"); } }
    public int EntradaVirtual { get { return Get("EntradaVirtual"); } }
    public int SaidaVirtual { get { return Get("SaidaVirtual"); } }

    int Get(string conta)
    {
        return PlayerPrefs.GetInt(baseName + conta, 0);
    }

    void Set(string conta, int valor)
    {
        PlayerPrefs.SetInt(baseName + conta, valor);
    }

    /// <summary>Dinheiro que entrou (origem 1 teclado, 2 servidor, 3 PIX, 4 ticket). Fica tambem pendente
    /// ate o proximo jogo resgatar (RescuePendingEntrada).</summary>
    public void IncreaseEntrada(int valor, int origem)
    {
        foreach (var conta in new[] { "Entrada", "EntradaParcial", "EntradaVirtual", "EntradaPendente" })
            Set(conta, Get(conta) + valor);
        PlayerPrefs.Save();
    }

    /// <summary>Devolve a entrada ainda nao contada por um jogo e a zera.</summary>
    public int RescuePendingEntrada()
    {
        int pendente = Get("EntradaPendente");
        Set("EntradaPendente", 0);
        PlayerPrefs.Save();
        return pendente;
    }

    public void CashOut(int valor)
    {
        foreach (var conta in new[] { "Saida", "SaidaParcial", "SaidaVirtual" })
            Set(conta, Get(conta) + valor);
        Credits = 0;
        if (OnLeituraUpdate != null) OnLeituraUpdate();
    }

    public void ClearVirtual(Database dbase)
    {
        Set("EntradaVirtual", 0);
        Set("SaidaVirtual", 0);
        dbase.ClearVirtual();
    }

    public void ZeraParcial()
    {
        Set("EntradaParcial", 0);
        Set("SaidaParcial", 0);
        PlayerPrefs.Save();
    }

    public void ZeraGeral()
    {
        foreach (var conta in new[] { "Entrada", "Saida", "EntradaParcial", "SaidaParcial", "EntradaVirtual", "SaidaVirtual", "EntradaPendente" })
            Set(conta, 0);
        PlayerPrefs.Save();
    }
}
