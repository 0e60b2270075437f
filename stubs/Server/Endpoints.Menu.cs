// Stand-in for the cabinet's PHP server (not the real server): the endpoints the game menu calls,
// answered from ServerState (State.Menu.cs). Numbers the cabinet reads with GetInt are JSON numbers,
// everything it reads with GetString is a JSON string.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.Json;

namespace CabinetServer
{
    static class MenuEndpoints
    {
        [Php("verificar_realtime_novo.php")]
        static string Realtime(ServerState s, NameValueCollection q)
        {
            s.Heartbeats++;
            s.UltimoHeartbeat = q;
            string creditos = s.CobrarRemoto ? "-7" : s.CreditosAEnviar > 0 ? s.CreditosAEnviar.ToString() : "SC";
            var r = new Dictionary<string, object>
            {
                ["limiteNegativo"] = s.LimiteNegativo,
                ["pagamentoAutomatico"] = s.PagamentoAutomatico,
                ["codigoLiberacao"] = s.CodigoLiberacao,
                ["servidor"] = s.ServidorLigado ? "ON" : "OFF",
                ["destrava"] = s.Destrava.ToString(),
                ["destrava2"] = s.Destrava2.ToString(),
                ["zerarLeituraVirtual"] = s.ZerarLeituraVirtual ? "1" : "0",
                ["enviar_leitura"] = s.EnviarLeitura,
                ["permissao_cobrar"] = s.PermissaoCobrar ? "1" : "0",
                ["creditos"] = creditos,
            };
            s.CobrarRemoto = false;
            s.CreditosAEnviar = 0;
            s.ZerarLeituraVirtual = false;
            return JsonSerializer.Serialize(r);
        }

        [Php("verificar_parametros_novo.php")]
        static string Parametros(ServerState s, NameValueCollection q)
        {
            var r = new Dictionary<string, object>();
            foreach (var p in s.Parametros) r[p.Key] = p.Value;
            r["lastversion"] = s.VersaoParametros.ToString();
            r["destrava"] = s.Destrava.ToString();
            r["destrava2"] = s.Destrava2.ToString();
            r["pagamento_automatico"] = s.PagamentoAutomatico.ToString();
            r["permissao_cobrar"] = s.PermissaoCobrar ? "1" : "0";
            r["dadosroleta"] = new Dictionary<string, string> { ["roleta_multi"] = s.RoletaMulti ? "1" : "0" };
            return JsonSerializer.Serialize(r);
        }

        [Php("travar_acumulado.php")]
        static string Travar(ServerState s, NameValueCollection q)
        {
            s.PedidosTrava++;
            return s.AceitaTrava ? "OK" : "ERRO";
        }

        [Php("get_jogos_habilitados.php")]
        static string JogosHabilitados(ServerState s, NameValueCollection q)
        {
            var r = new List<Dictionary<string, object>>();
            foreach (var j in s.JogosHabilitados)
                r.Add(new Dictionary<string, object> { ["habilitado"] = j[0], ["ativo"] = j[1].ToString() });
            return JsonSerializer.Serialize(r);
        }

        [Php("sendleiturarealtime.php")]
        static string Leitura(ServerState s, NameValueCollection q)
        {
            s.Leituras.Add(q);
            return "OK";
        }
    }
}
