// Stand-in for the cabinet's PHP server (not the real server): the play-log inserts (LogJogada) and
// the slot play list (ScrJogadasTigre), over the tables in State.Logs.cs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.Json;

namespace CabinetServer
{
    public static class LogEndpoints
    {
        [Php("insere_matematica.php")]
        static object InsereMatematica(ServerState state, NameValueCollection query) { return Insere(state, state.Jogadas, query); }

        [Php("insere_matematica_bingo.php")]
        static object InsereBingo(ServerState state, NameValueCollection query) { return Insere(state, state.JogadasBingo, query); }

        [Php("insere_matematica_giraluz.php")]
        static object InsereGiraluz(ServerState state, NameValueCollection query) { return Insere(state, state.JogadasLuz, query); }

        static object Insere(ServerState state, List<NameValueCollection> tabela, NameValueCollection query)
        {
            if (state.FalhaJogadas)
                return new Reply(500, "Erro: banco de dados indisponivel");
            NameValueCollection row = new NameValueCollection(query);
            row["id"] = (tabela.Count + 1).ToString();
            row["data_hora_jogada"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            tabela.Add(row);
            return "{\"msg\":\"Jogada cadastrada\"}";
        }

        /// <summary>The slot table's columns; one that an insert did not send holds "0".</summary>
        static readonly string[] Colunas = ("credito aposta linha ganho joga_auto credito_antes_premio credito_pos_premio credito_colocado credito_cobrado " +
            "slot1 slot2 slot3 slot4 slot5 slot6 slot7 slot8 slot9 slot10 slot11 slot12 slot13 slot14 slot15 " +
            "acumulado1 acumulado2 acumulado3 acumulado4 acumulado5 acumulado6 acumulado7 bonus1 bonus2 bonus3 bonus4 bonus5 bonus6").Split(' ');

        /// <summary>The device's slot plays of one game, newest first, every column as text.</summary>
        [Php("ler_matematica.php")]
        static string LerMatematica(ServerState state, NameValueCollection query)
        {
            List<Dictionary<string, string>> msg = new List<Dictionary<string, string>>();
            for (int i = state.Jogadas.Count - 1; i >= 0; i--)
            {
                NameValueCollection row = state.Jogadas[i];
                if (row["login"] != query["login"] || row["nome_do_jogo"] != query["jogo"]) continue;
                Dictionary<string, string> r = new Dictionary<string, string>();
                foreach (string c in Colunas) r[c] = "0";
                foreach (string k in row.AllKeys) r[k] = row[k];
                msg.Add(r);
            }
            return JsonSerializer.Serialize(new Dictionary<string, object> { { "success", 1 }, { "msg", msg } });
        }
    }
}
