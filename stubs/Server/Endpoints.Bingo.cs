// Server stand-in endpoints for the bingo statistics: stores the counters a cabinet sends
// and returns them on request, as the cabinet's PHP server does.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.Json;

namespace CabinetServer
{
    public static class BingoEndpoints
    {
        [Php("insere_estatistica_eltenor.php")]
        public static string InsereEstatistica(ServerState state, NameValueCollection query)
        {
            var valores = new Dictionary<string, string>();
            foreach (string k in query.AllKeys)
                if (k != "login" && k != "nome_do_jogo") valores[k] = query[k];
            state.EstatisticasEltenor[query["login"] + "/" + query["nome_do_jogo"]] = valores;
            return JsonSerializer.Serialize(new { success = true, msg = "Jogada cadastrada" });
        }

        [Php("ler_estatistica_eltenor.php")]
        public static string LerEstatistica(ServerState state, NameValueCollection query)
        {
            Dictionary<string, string> valores;
            if (!state.EstatisticasEltenor.TryGetValue(query["login"] + "/" + query["jogo"], out valores))
                return JsonSerializer.Serialize(new { success = false, msg = "Nenhuma estatistica" });
            return JsonSerializer.Serialize(new { success = true, msg = valores });
        }
    }
}
