using System;
using Leguar.TotalJSON;
using UnityEngine;

/// <summary>
/// Configuracao do gabinete: o servidor (endereco da configuracao CABINET_SERVER), o botao cobrar e a moeda.
/// Fica no objeto central que a cena "Start" cria uma vez.
/// </summary>
public class Configs : MonoBehaviour
{
    [Serializable]
    public class ServerConfig
    {
        /// <summary>Servidor em uso; MenuLegadoJogo troca entre rServer (roleta) e kServer.</summary>
        public string address;
        public string rServer;
        public string kServer;

        public string Address
        {
            get { return address; }
            set { address = value; }
        }
    }

    public static Configs Instance;

    public ServerConfig Server = new ServerConfig();
    public bool showCobrar = true;
    public bool isRoulette;
    public int cfgMoeda;

    void Awake()
    {
        Instance = this;
        string servidor = Environment.GetEnvironmentVariable("CABINET_SERVER");
        if (string.IsNullOrEmpty(servidor)) servidor = "https://127.0.0.1:8085/";
        Server.address = Server.rServer = Server.kServer = servidor;
    }

    /// <summary>Mostra ou esconde os botoes de cobrar conforme showCobrar.</summary>
    public static void AtualizarBotoesCobrar(GameObject[] botoes)
    {
        if (botoes == null || Instance == null) return;
        foreach (GameObject botao in botoes)
            if (botao != null) botao.SetActive(Instance.showCobrar);
    }

    /// <summary>Le "permissao_cobrar" ("1"/"0") da resposta do servidor; true quando a permissao mudou.</summary>
    public static bool AplicarPermissaoCobrar(JSON json)
    {
        if (json == null || !json.ContainsKey("permissao_cobrar")) return false;
        bool permitido = json.GetString("permissao_cobrar") == "1";
        if (permitido == Instance.showCobrar) return false;
        Instance.showCobrar = permitido;
        return true;
    }
}
