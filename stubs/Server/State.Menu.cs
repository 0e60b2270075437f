// Stand-in for the cabinet's PHP server (not the real server): the state of the menu's endpoints
// (heartbeat, parameters, jackpot lock, enabled games, zero report), set by the run or the test.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CabinetServer
{
    public partial class ServerState
    {
        // verificar_realtime_novo.php
        /// <summary>Credits to hand out on the next heartbeat (whole money units); sent once. Setting CABINET_CREDITOS.</summary>
        public int CreditosAEnviar = int.Parse(System.Environment.GetEnvironmentVariable("CABINET_CREDITOS") ?? "0");
        /// <summary>Ask the cabinet to cash out on the next heartbeat (creditos = -7); sent once.</summary>
        public bool CobrarRemoto;
        public int LimiteNegativo;
        /// <summary>The pay-lock limit in cents, as the cabinet compares it with its credits. Setting CABINET_PAGAMENTO_AUTOMATICO.</summary>
        public int PagamentoAutomatico = int.Parse(System.Environment.GetEnvironmentVariable("CABINET_PAGAMENTO_AUTOMATICO") ?? "0");
        public string CodigoLiberacao = "";
        public bool ServidorLigado = true;
        /// <summary>Clear the virtual meters on the next heartbeat; sent once.</summary>
        public bool ZerarLeituraVirtual;
        /// <summary>"1" opens the operator panel, "0" closes it, "" leaves it.</summary>
        public string EnviarLeitura = "";
        public int Heartbeats;
        public NameValueCollection UltimoHeartbeat;

        // both
        public int Destrava;
        public int Destrava2;
        public bool PermissaoCobrar = true;

        // verificar_parametros_novo.php: every value is sent as a string, as the cabinet reads it.
        public int VersaoParametros = 1;
        public Dictionary<string, string> Parametros = ParametrosPadrao();
        public bool RoletaMulti;

        // travar_acumulado.php
        public bool AceitaTrava = true;
        public int PedidosTrava;

        // get_jogos_habilitados.php: one {habilitado, ativo} per game, in the server's game order.
        public List<int[]> JogosHabilitados = new List<int[]>();

        // sendleiturarealtime.php
        public List<NameValueCollection> Leituras = new List<NameValueCollection>();

        static Dictionary<string, string> ParametrosPadrao()
        {
            var p = new Dictionary<string, string>();
            for (int i = 1; i <= 10; i++)
            {
                p["acum" + i + "min"] = (i * 100).ToString();
                p["acum" + i + "med"] = (i * 150).ToString();
                p["acum" + i + "max"] = (i * 200).ToString();
            }
            p["porcent_acumu"] = "2";
            p["centavosbingo"] = "10";
            p["matematica_slot"] = "1";
            p["modo_slot"] = "1";
            p["dificuldade"] = "60";
            p["zerarleituravirtual"] = "0";
            p["zerarleituraparcial"] = "0";
            p["creditoteclado"] = "1";
            p["pix_habilitado"] = System.Environment.GetEnvironmentVariable("CABINET_PIX") == "1" ? "1" : "0"; // PIX on: CABINET_PIX=1
            return p;
        }
    }
}
