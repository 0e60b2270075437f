/*
 * Assembles one query-string URL per played round and sends it through a BestHTTP request, keeping
 * three separate first-in-first-out queues: logs for slot rounds, logsBingo for bingo rounds and
 * logsLuz for Luz rounds. A round is built in steps that share string fields. A start call
 * (initLuz, initBingo, preBELVAFEN with slotBELVAFEN, setSlot or setSlotRaspa) writes the credit,
 * bet and board. A finishing call then appends the win, the credit after the prize and the
 * lastReceived and lastPay counters from PlayerPrefs, and enqueues the URL. Each queue sends only
 * its head and removes it only when the server answers JSON whose msg is "Jogada cadastrada",
 * after which the next head goes out. The slot queue alone is mirrored into PlayerPrefs, reloaded
 * in Start and retried every second by Monitor, while the bingo and Luz queues are held in memory
 * and retry a failed head only when a new round of their kind is queued.
 */
using BestHTTP;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogJogada : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. setLastParms reads altGameName and setLastParmsBELVAFEN resets
    /// bonusMilionario through this field rather than through this, so they act on the component
    /// that woke last.
    /// </summary>
    public static LogJogada instance;

    /// <summary>
    /// url holds the slot round being built: preBELVAFEN, setSlot or setSlotRaspa reset it, and a
    /// setLastParms call appends to it, so a finishing call without a new start appends a second
    /// set of parameters. urlLuz works the same way between initLuz and sendLuzLog.
    /// </summary>
    private string url = string.Empty,
        urlLuz = string.Empty;

    public string altGameName;
    /// <summary>
    /// Drawn-number parameter built by initBingo, e.g. "&amp;numero_sorteado=5,12,40", then copied
    /// into urlBingo.
    /// </summary>
    string numSorteados;

    /// <summary>
    /// Accumulated-value parameters, kept from the start call until setLastParms or
    /// setLastParmsBELVAFEN places them after the game name.
    /// </summary>
    private string log2;
    /// <summary>
    /// Pending bingo URLs, oldest first; index 0 is the one being sent or next to send.
    /// </summary>
    public List<string> logsBingo = new List<string>();
    /// <summary>
    /// Pending slot URLs, oldest first; the only queue that savePendences copies to PlayerPrefs and
    /// loadPendences restores.
    /// </summary>
    public List<string> logs = new List<string>();
    /// <summary>
    /// Pending Luz URLs, oldest first, held in memory only.
    /// </summary>
    public List<string> logsLuz = new List<string>();

    /// <summary>
    /// Busy flags, one per queue (slots, bingo, light wheel): while one is true its queue starts no
    /// new send; it stays true while a send of that queue is in flight or scheduled.
    /// </summary>
    bool fat, fatBingo, fatLuz;

    /// <summary>
    /// Slot parameters written by slotBELVAFEN, setSlot or setSlotRaspa and appended right after
    /// the win.
    /// </summary>
    string slots;
    /// <summary>
    /// Credit as text at the start of the round, sent later as credito_antes_premio.
    /// </summary>
    string creditoAntes;
    string urlBingo;

    /// <summary>
    /// Extra balls of the current bingo round: cleared by initBingo, filled by addExtra in call
    /// order and written out by sendBingoLog.
    /// </summary>
    private List<bolaExtra> bolasExtra = new List<bolaExtra>();

    /// <summary>
    /// Sent as bonus1 to bonus6 by setLastParmsBELVAFEN and then reset to all -1. NonSerialized
    /// keeps Unity from saving it with the scene, so each run starts from the initializer.
    /// </summary>
    [NonSerialized]
    public int[] bonusMilionario = { -1, -1, -1, -1, -1, -1 };

    #region Green

    /// <summary>
    /// Finishes the Luz round begun by initLuz. It appends the win, the credit after the prize,
    /// slot2 and slot3, fixed zeros for slot4 to slot11 and one bonusN per entry, then queues the
    /// URL. It does not reset urlLuz, so initLuz must run before each call.
    /// </summary>
    public void sendLuzLog(int ganho, int[] bonus, int pos, int s2, int s3)
    {
        urlLuz += "&ganho=" + ganho;
        urlLuz += "&credito_pos_premio=" + pos;
        urlLuz +=
            "&slot2=" + s2 + "&slot3=" + s3 + "&slot4=0&slot5=0&slot6=0&slot7=0&slot8=0&slot9=0&slot10=0&slot11=0";

        // The counter is 1-based, so bonus[i - 1] is the current element; bonus {3, 0} gives
        // "&bonus1=3&bonus2=0".
        int i = 1;
        foreach (int num in bonus)
        {
            urlLuz += "&bonus" + i + "=" + bonus[i - 1].ToString();
            i++;
        }

        // Only a URL whose server address begins with "https" is queued; any other round is
        // dropped here without a log entry.
        if (urlLuz.Substring(0, 5) == "https")
        {
            logsLuz.Add(urlLuz);
            // While a send is in flight the new URL just waits, and the reply handler sends it
            // after the head is accepted. When the queue is idle, sendLuzSlot sends the head,
            // which may be an earlier round still waiting.
            if (fatLuz == false)
            {
                fatLuz = true;
                sendLuzSlot();
            }
        }
    }
	
    /// <summary>
    /// Starts a Luz URL. c is sent as both credito and credito_antes_premio, and a and b fill
    /// aposta_slotN and acumuladoN, numbered from 1. Fixed zeros cover aposta_slot9 to
    /// aposta_slot11, so an 8-entry a yields aposta_slot1 to aposta_slot11.
    /// </summary>
    public void initLuz(int c, int[] a, int[] b, bool aut, string g, int s1)
    {
        urlLuz = Configs.Instance.Server.address + "insere_matematica_giraluz.php?login=" + GlobalDatabase.Instance.DeviceID;

        urlLuz += "&credito=" + c.ToString();
        urlLuz += "&credito_antes_premio=" + c.ToString();

        int i = 1;
        foreach (int num in a)
        {
            urlLuz += "&aposta_slot" + i + "=" + a[i - 1].ToString();
            i++;
        }
        urlLuz += "&aposta_slot9=0&aposta_slot10=0&aposta_slot11=0";

        i = 1;
        foreach (int num in b)
        {
            urlLuz += "&acumulado" + i + "=" + b[i - 1].ToString();
            i++;
        }
        urlLuz += "&slot1=" + s1;
        if (aut)
            urlLuz += "&joga_auto=1";
        else
            urlLuz += "&joga_auto=0";
        urlLuz += "&nome_do_jogo=" + g;
        // A positive lastReceived is reported, then reset to 0 and saved, so each amount goes out
        // in one round only. A zero or negative value sends 0 and leaves the key as it is.
        if (PlayerPrefs.GetInt("lastReceived", 0) > 0)
        {
            urlLuz += "&credito_colocado=" + PlayerPrefs.GetInt("lastReceived", 0);
            PlayerPrefs.SetInt("lastReceived", 0);
            PlayerPrefs.Save();
        }
        else
            urlLuz += "&credito_colocado=0";

        // Same rule for lastPay, reported as credito_cobrado.
        if (PlayerPrefs.GetInt("lastPay", 0) > 0)
        {
            urlLuz += "&credito_cobrado=" + PlayerPrefs.GetInt("lastPay", 0);
            PlayerPrefs.SetInt("lastPay", 0);
            PlayerPrefs.Save();
        }
        else
            urlLuz += "&credito_cobrado=0";
    }

    #endregion
    #region Bingo

    /// <summary>
    /// Starts a bingo URL. cartela1 to cartela4 come from the first four _cartelas entries. Every
    /// number array must be non-empty, because its element 0 is read before the comma-joined rest;
    /// e.g. _c1 {4, 18, 22} gives "&amp;numero_cart1=4,18,22".
    /// </summary>
    public void initBingo(int _credits, int _bet, int[] _cartelas, int[] _asNum, int[] _c1, int[] _c2, int[] _c3, int[] _c4, bool _auto, string _gameTypeName)
    {
        // Drops the previous round's extras so sendBingoLog reports only this round's purchases.
        bolasExtra.Clear();

        urlBingo = Configs.Instance.Server.address + "insere_matematica_bingo.php?login=" + GlobalDatabase.Instance.DeviceID;
        urlBingo += "&credito=" + _credits;
        urlBingo += "&credito_antes_premio=" + _credits;
        urlBingo += "&aposta=" + _bet;

        for (int i = 1; i < 5; i++)
            urlBingo += "&cartela" + i + "=" + _cartelas[i - 1];

        numSorteados = "&numero_sorteado=" + _asNum[0];
        for (int i = 1; i < _asNum.Length; i++)
            numSorteados += "," + _asNum[i];
        urlBingo += numSorteados;

        urlBingo += "&numero_cart1=" + _c1[0];
        for (int i = 1; i < _c1.Length; i++)
            urlBingo += "," + _c1[i];

        urlBingo += "&numero_cart2=" + _c2[0];
        for (int i = 1; i < _c2.Length; i++)
            urlBingo += "," + _c2[i];

        urlBingo += "&numero_cart3=" + _c3[0];
        for (int i = 1; i < _c3.Length; i++)
            urlBingo += "," + _c3[i];

        urlBingo += "&numero_cart4=" + _c4[0];
        for (int i = 1; i < _c4.Length; i++)
            urlBingo += "," + _c4[i];

        if (_auto)
            urlBingo += "&joga_auto=1";
        else
            urlBingo += "&joga_auto=0";

        urlBingo += "&nome_do_jogo=" + _gameTypeName;
    }

    /// <summary>
    /// Records one extra ball bought in this round; sendBingoLog writes out the num and price of
    /// each record in the order they were added.
    /// </summary>
    public void addExtra(int idx, int n, int p)
    {
        bolaExtra be = new bolaExtra();
        be.index = idx;
        be.num = n;
        be.price = p;
        bolasExtra.Add(be);
    }

    /// <summary>
    /// Finishes the bingo URL begun by initBingo, adds the extras and the PlayerPrefs counters,
    /// then queues it. Like sendLuzLog it appends to urlBingo, so initBingo must precede each call.
    /// </summary>
    public void sendBingoLog(int cp, int cp2, int cp3, int cp4, int ganho, double ac, int pos)
    {
        urlBingo += "&ganho=" + ganho;
        urlBingo += "&premio1=" + cp;
        urlBingo += "&premio2=" + cp2;
        urlBingo += "&premio3=" + cp3;
        urlBingo += "&premio4=" + cp4;
        // Formats with two decimals and turns the dot into a comma; under a dot-decimal culture
        // 1234.5 becomes "1234.50" and then "1234,50".
        urlBingo += "&acumulado1=" + ac.ToString("F2").Replace(".", ",");
        urlBingo += "&credito_pos_premio=" + pos;

        // Two extras, (num 7, price 2) and (num 33, price 3), give
        // "&bola_extra=2&valor_extra1=2&valor_extra2=3&numero_extras=7,33"; with none,
        // numero_extras is sent empty.
        urlBingo += "&bola_extra=" + bolasExtra.Count;

        string numExtras = "&numero_extras=";

        for (int i = 0; i < bolasExtra.Count; i++)
        {
            urlBingo += "&valor_extra" + (i + 1) + "=" + bolasExtra[i].price;

            if (i == 0)
            {
                numExtras += bolasExtra[i].num;
            }
            else
            {
                numExtras += "," + bolasExtra[i].num;
            }
        }

        urlBingo += numExtras;

        // Reported once and then zeroed, as in initLuz.
        if (PlayerPrefs.GetInt("lastReceived", 0) > 0)
        {
            urlBingo += "&credito_colocado=" + PlayerPrefs.GetInt("lastReceived", 0);
            PlayerPrefs.SetInt("lastReceived", 0);
            PlayerPrefs.Save();
        }
        else
            urlBingo += "&credito_colocado=0";

        if (PlayerPrefs.GetInt("lastPay", 0) > 0)
        {
            urlBingo += "&credito_cobrado=" + PlayerPrefs.GetInt("lastPay", 0);
            PlayerPrefs.SetInt("lastPay", 0);
            PlayerPrefs.Save();
        }
        else
            urlBingo += "&credito_cobrado=0";

        logsBingo.Add(urlBingo);
        // Only an idle queue starts a send; otherwise the URL waits behind the head. An idle queue
        // whose last reply failed sends its old head first.
        if (fatBingo == false)
        {
            fatBingo = true;
            sendBingoSlot();
        }
    }

    /// <summary>
    /// Sends logsBingo[0], so the list must be non-empty. The head stays in place until its reply
    /// confirms it.
    /// </summary>
    private void sendBingoSlot()
    {
        fatBingo = true;
        HTTPRequest logRequest = new HTTPRequest(new Uri(logsBingo[0]), OnBingoLogRequestFinished);

        logRequest.Tag = "SendBingoLog";
        logRequest.Send();
    }

    private void OnBingoLogRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        // Cleared on every outcome, including network failure, so the next queued round can start
        // a send; a send started below sets it again.
        fatBingo = false;
        // No response: the head stays queued and nothing reschedules it.
        if ((request.Response == null) || (response == null))
        {
            Debug.Log("WWW Error");
        }
        else
        {
            // A non-JSON body is logged and the head kept.
            if (!request.Response.DataAsText.Trim().StartsWith("{"))
            {
                Debug.LogError("Temos internet, porem servidor retornou algo diferente de JSON, Retorno: " + request.Response.DataAsText.Trim() + "\nde: " + request.Uri);
            }
            else
            {
                if (request.Response.DataAsText.Trim().StartsWith("{"))
                {
                    Leguar.TotalJSON.JSON json;

                    json = Leguar.TotalJSON.JSON.ParseString(response.DataAsText.Trim());

                    // Only this exact message removes the head; any other JSON keeps it for the
                    // next attempt.
                    if (json.GetString("msg") == "Jogada cadastrada")
                    {
                        if (logsBingo.Count > 0)
                            logsBingo.RemoveAt(0);

                        // Chains straight to the next head with no delay, unlike the slot queue.
                        if (logsBingo.Count > 0)
                            sendBingoSlot();
                    }
                }
            }
        }
    }

    #endregion

    #region Luz

    /// <summary>
    /// Luz counterpart of sendBingoSlot: sends logsLuz[0], which must exist.
    /// </summary>
    void sendLuzSlot()
    {
        fatLuz = true;
        HTTPRequest logRequest = new HTTPRequest(new Uri(logsLuz[0]), OnLuzLogRequestFinished);

        logRequest.Tag = "SendLuzLog";
        logRequest.Send();
    }

    /// <summary>
    /// Same outcomes as OnBingoLogRequestFinished. The busy flag clears on every reply, and the
    /// head leaves logsLuz only on "Jogada cadastrada", which then sends the next head at once.
    /// </summary>
    private void OnLuzLogRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        fatLuz = false;
        if ((request.Response == null) || (response == null))
        {
            Debug.Log("WWW Error");
        }
        else
        {
            if (!request.Response.DataAsText.Trim().StartsWith("{"))
            {
                Debug.LogError("Temos internet, porem servidor retornou algo diferente de JSON, Retorno: " + request.Response.DataAsText.Trim() + "\nde: " + request.Uri);
            }
            else
            {
                if (request.Response.DataAsText.Trim().StartsWith("{"))
                {
                    Leguar.TotalJSON.JSON json;

                    json = Leguar.TotalJSON.JSON.ParseString(response.DataAsText.Trim());

                    if (json.GetString("msg") == "Jogada cadastrada") {
                        if (logsLuz.Count > 0)
                            logsLuz.RemoveAt(0);

                        if (logsLuz.Count > 0)
                            sendLuzSlot();
                    }
                }
            }
        }
    }

    #endregion
    #region BELVAFEN

    /// <summary>
    /// First step of the BELVAFEN round: resets the jackpot part and starts the query; slotBELVAFEN and
    /// setLastParmsBELVAFEN must follow in that order.
    /// </summary>
    public void preBELVAFEN(double[] acum, string login, int aposta, int linhas, int cred)
    {
        log2 = string.Empty;
        url = Configs.Instance.Server.address + "insere_matematica.php?" +
            "login=" + login +
            "&credito=" + cred.ToString() +
            "&aposta=" + aposta.ToString() +
            "&linha=" + linhas.ToString();
        // Kept as text and sent as credito_antes_premio by setLastParmsBELVAFEN.
        creditoAntes = cred.ToString();

        int num = 1;

        foreach (double a in acum)
        {
            // Each value gets two decimals and a comma, numbered from 1: {10.5, 3} gives
            // "&acumulado1=10,50&acumulado2=3,00" under a dot-decimal culture.
            string arg = (log2 += "&acumulado" + num.ToString() + "=" + a.ToString("F2").Replace(".", ","));
            num++;
        }
    }

    /// <summary>
    /// Reads board as [row, column] over 3 rows and 5 columns, numbering row by row: slot1 to slot5
    /// are row 0, and slot6 is board[1, 0]. The board must be at least 3 by 5.
    /// </summary>
    public void slotBELVAFEN(int[,] board)
    {
        slots = string.Empty;

        int num = 1;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                string arg = (slots += "&slot" + num.ToString() + "=" + board[i, j].ToString());
                num++;
            }
        }
    }

    /// <summary>
    /// Last BELVAFEN step. It appends the win, the slots, the game name, the accumulated values,
    /// joga_auto, bonusMilionario, both credits and the PlayerPrefs counters, then queues and
    /// persists the URL.
    /// </summary>
    public void setLastParmsBELVAFEN(int ganho, int pos, string nomeJogo, bool joga_auto)
    {
        url = url +
            "&ganho=" + ganho.ToString() + slots + "&nome_do_jogo=" + nomeJogo;
        url += log2;
        if (joga_auto)
            url += "&joga_auto=1";
        else
            url += "&joga_auto=0";

        int num = 1;
        foreach (int a in bonusMilionario)
        {
            string arg = (url += "&bonus" + num.ToString() + "=" + a.ToString());
            num++;
        }

        // credito_pos_premio is pos, and credito_antes_premio is the value captured by
        // preBELVAFEN.
        url += "&credito_antes_premio=" + creditoAntes + "&credito_pos_premio=" + pos.ToString();

        if (PlayerPrefs.GetInt("lastReceived", 0) > 0)
        {
            url += "&credito_colocado=" + PlayerPrefs.GetInt("lastReceived", 0);
            PlayerPrefs.SetInt("lastReceived", 0);
            PlayerPrefs.Save();
        }
        else
            url += "&credito_colocado=0";

        if (PlayerPrefs.GetInt("lastPay", 0) > 0)
        {
            url += "&credito_cobrado=" + PlayerPrefs.GetInt("lastPay", 0);
            PlayerPrefs.SetInt("lastPay", 0);
            PlayerPrefs.Save();
        }
        else
            url += "&credito_cobrado=0";

        print(url);

        logs.Add(url);

        // Persisted before any send, so the round survives a restart even if the request never
        // returns.
        savePendences();

        // Reset only after the values have been written into url; a round that does not set them
        // again reports all -1.
        LogJogada.instance.bonusMilionario = new int[] { -1, -1, -1, -1, -1, -1 };

        // Starts a send only when the slot queue is idle; otherwise OnLogRequestFinished or
        // Monitor sends it in turn.
        if (fat == false)
        {
            fat = true;
            sendSlot();
        }
    }

    #endregion

    #region Site

    /// <summary>
    /// Same query as preBELVAFEN plus slotBELVAFEN, but board is read as [column, row]: slot1..slot5 take
    /// board[0..4, 0].
    /// </summary>
    public void setSlot(int[,] board, double[] acum, string login, int aposta, int linhas, int cred)
    {
        slots = string.Empty;
        log2 = string.Empty;
        url = Configs.Instance.Server.address + "insere_matematica.php?" +
            "login=" + login +
            "&credito=" + cred.ToString() +
            "&aposta=" + aposta.ToString() +
            "&linha=" + linhas.ToString();
        creditoAntes = cred.ToString();
        int num = 1;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // Index order is [column, row], so slot6 is board[0, 1].
                string arg = (slots += "&slot" + num.ToString() + "=" + board[j, i].ToString());
                num++;
            }
        }

        num = 1;

        foreach (double a in acum)
        {
            string arg = (log2 += "&acumulado" + num.ToString() + "=" + a.ToString("F2").Replace(".", ","));
            num++;
        }
    }

    /// <summary>
    /// One-dimensional variant: slotN takes board[N - 1], so a 9-entry board gives slot1 to slot9;
    /// the rest matches setSlot.
    /// </summary>
    public void setSlotRaspa(int[] board, double[] acum, string login, int aposta, int linhas, int cred)
    {
        slots = string.Empty;
        log2 = string.Empty;
        url = Configs.Instance.Server.address + "insere_matematica.php?" +
            "login=" + login +
            "&credito=" + cred.ToString() +
            "&aposta=" + aposta.ToString() +
            "&linha=" + linhas.ToString();
        creditoAntes = cred.ToString();
        int num = 1;
        for (int i = 0; i < board.Length; i++)
        {
            string arg = (slots += "&slot" + num.ToString() + "=" + board[i].ToString());
            num++;
        }

        num = 1;

        foreach (double a in acum)
        {
            string arg = (log2 += "&acumulado" + num.ToString() + "=" + a.ToString("F2").Replace(".", ","));
            num++;
        }
    }


    /// <summary>
    /// altGameName, when set (not empty), replaces the game name; Halloween skins get the line count appended,
    /// e.g. "name-20".
    /// </summary>
    public void setLastParms(int ganho, int pos, string nomeJogo, bool joga_auto, int[] bonus)
    {
        // The win goes before the slots and then the game name, so setSlot or setSlotRaspa must
        // have filled url, slots and log2 first.
        url = url + "&ganho=" + ganho.ToString();
        if(!string.IsNullOrEmpty(instance.altGameName))
            url = url + slots + "&nome_do_jogo=" + instance.altGameName;
        else if (Skin.Manager.EhHalloween(Skin.Manager.Instance.CurrentGame))
            url = url + slots + "&nome_do_jogo=" + nomeJogo + "-" + Skin.Manager.Instance.GameLines;
        else
            url = url + slots + "&nome_do_jogo=" + nomeJogo;
        url += log2;
        if (joga_auto)
            url += "&joga_auto=1";
        else
            url += "&joga_auto=0";

        int num = 1;
        // One bonusN per entry of bonus, numbered from 1; an empty array adds none.
        foreach (int a in bonus)
        {
            string arg = (url += "&bonus" + num.ToString() + "=" + a.ToString());
            num++;
        }

        url += "&credito_antes_premio=" + creditoAntes + "&credito_pos_premio=" + pos.ToString();

        if (PlayerPrefs.GetInt("lastReceived", 0) > 0)
        {
            url += "&credito_colocado=" + PlayerPrefs.GetInt("lastReceived", 0);
            PlayerPrefs.SetInt("lastReceived", 0);
            PlayerPrefs.Save();
        }
        else
            url += "&credito_colocado=0";

        if (PlayerPrefs.GetInt("lastPay", 0) > 0)
        {
            url += "&credito_cobrado=" + PlayerPrefs.GetInt("lastPay", 0);
            PlayerPrefs.SetInt("lastPay", 0);
            PlayerPrefs.Save();
        }
        else
            url += "&credito_cobrado=0";

        // Queued and persisted before the size check, so the rounds stay in PlayerPrefs even when
        // the scene below is loaded.
        logs.Add(url);
        savePendences();

        // At 1000 or more pending slot rounds the Exception scene is loaded; the send attempt
        // below still runs in this call.
        if (logs.Count > 999)
        {
            Debug.LogError("Muitos logs pendentes: " + logs.Count + "Entrando em modo erro");
            SceneManager.LoadScene("Exception");
        }

        if (fat == false)
        {
            fat = true;
            sendSlot();
        }
    }

    /// <summary>
    /// Sends logs[0] when the queue is non-empty and leaves it in place; only OnLogRequestFinished
    /// removes it. Invoke also calls this method by name.
    /// </summary>
    private void sendSlot()
    {
        if (logs.Count > 0)
        {
            fat = true;
            HTTPRequest logRequest = new HTTPRequest(new Uri(logs[0]), OnLogRequestFinished);

            logRequest.Tag = "SendSlotLog";
            Debug.Log(logs[0]);
            logRequest.Send();
        }
    }

    /// <summary>
    /// Rewrites the stored copy of logs. The keys slog0 to slog(n-1) for the last stored count n
    /// are deleted, then every pending URL is written as slog0, slog1 and so on, and slastLog is
    /// set to the count, or to -1 when empty. With 3 stored and the head just removed, slog0 to
    /// slog2 are deleted, slog0 and slog1 are written and slastLog becomes 2.
    /// </summary>
    private void savePendences()
    {
        int lastLog = PlayerPrefs.GetInt("slastLog", -1);

        if (lastLog > 0)
        {
            for (int i = 0; i < lastLog; i++)
            {
                PlayerPrefs.DeleteKey("slog" + i);
            }

            lastLog = -1;
            PlayerPrefs.SetInt("slastLog", lastLog);
            PlayerPrefs.Save();
        }

        if (logs.Count > 0)
        {
            lastLog = logs.Count;
            for (int i = 0; i < logs.Count; i++)
            {
                PlayerPrefs.SetString("slog" + i, logs[i]);
            }
        }

        PlayerPrefs.SetInt("slastLog", lastLog);
        PlayerPrefs.Save();
    }

    private void loadPendences()
    {
        int lastLog = PlayerPrefs.GetInt("slastLog", -1);

        if (lastLog > 0)
        {
            for (int i = 0; i < lastLog; i++)
            {
                string ttt = PlayerPrefs.GetString("slog" + i, string.Empty);
                if (ttt.Contains("https://"))
                    logs.Add(ttt);
            }
        }

        // Prints the stored count, which is -1 when nothing was stored.
        Debug.Log("Logs pendentes: " + lastLog);
    }
    
    /// <summary>
    /// With no response, the head stays and Monitor resends it. A non-JSON reply with status 414
    /// drops the head, and "Jogada cadastrada" removes it. In both removal cases the change is
    /// persisted and the next head follows after one second. Any other reply keeps the head for
    /// Monitor.
    /// </summary>
    private void OnLogRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        if ((request.Response == null) || (response == null))
        {
            Debug.Log("WWW Error");
        }
        else
        {
            if (!request.Response.DataAsText.Trim().StartsWith("{"))
            {
                Debug.LogError("Temos internet, porem servidor retornou algo diferente de JSON, Retorno: " + request.Response.DataAsText.Trim() + "\nde: " + request.Uri);
                // 414 is HTTP URI Too Long; that URL will not be accepted on a resend, so it is
                // discarded rather than left blocking the queue.
                if (request.Response.StatusCode == 414)
                {
                    Debug.LogError("log invalido removido");
                    logs.RemoveAt(0);
                    savePendences();

                    if (logs.Count > 0)
                        Invoke("sendSlot", 1f);
                }
            }
            else
            {
                if (request.Response.DataAsText.Trim().StartsWith("{"))
                {
                    Leguar.TotalJSON.JSON json = Leguar.TotalJSON.JSON.ParseString(response.DataAsText.Trim());

                    if (json.GetString("msg") == "Jogada cadastrada")
                    {
                        if (logs.Count > 0)
                        {
                            logs.RemoveAt(0);
                            savePendences();
                        }

                        // The one-second delay spaces successive sends.
                        if (logs.Count > 0)
                            Invoke("sendSlot", 1f);
                    }
                }
            }
        }
        // Stays set while the next send is scheduled, so a round queued in that second does not
        // send the head a second time.
        fat = IsInvoking("sendSlot");
    }
    
    /// <summary>
    /// Retry loop that reschedules itself every second once started (Start); it resends the head when no
    /// send is in progress or already scheduled by a reply.
    /// </summary>
    void Monitor()
    {
        // Both checks are needed: fat covers a request in flight, and IsInvoking covers a send
        // already scheduled after a reply.
        if (!fat && !IsInvoking("sendSlot"))
        {
            if (logs.Count > 0)
            {
                sendSlot();
            }
        }
        // Reschedules itself whatever happened, so the loop keeps running while the component is
        // active.
        Invoke("Monitor", 1f);
    }

    #endregion

    #region Others
    /// <summary>
    /// Restores persisted slot rounds and, if any exist, sends the head at once.
    /// </summary>
    public void CheckPendences()
    {
        loadPendences();

        if (logs.Count > 0)
            sendSlot();
    }

    /// <summary>
    /// Runs before any Start, so other components can use instance from their own Start.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Pending rounds are restored first; the first Monitor tick follows one second later.
    /// </summary>
    void Start()
    {
        CheckPendences();
        Invoke("Monitor", 1f);
    }

    void Update()
    {
	}
    
    #endregion
}

/// <summary>
/// Plain holder for one extra ball's index, number and price, filled by addExtra.
/// </summary>
public class bolaExtra
{
    private int _index;
    private int _num;
    private int _price;

    public int index
    {
        set
        {
            _index = value;
        }
        get
        {
            return _index;
        }
    }

    public int num
    {
        set
        {
            _num = value;
        }
        get
        {
            return _num;
        }
    }

    public int price
    {
        set
        {
            _price = value;
        }
        get
        {
            return _price;
        }
    }
}
