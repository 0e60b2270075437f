/*
 * Keeps one game's statistics counters in step with a web server over BestHTTP. On enable it asks
 * the server for the stored counters for this device and game, and on a successful reply it
 * overwrites the public integer fields from the reply's "msg" object. Other code changes those
 * fields and calls send(), which turns all of them into a query string with MakeUrl and queues
 * that URL in _fila. Only the oldest queued URL is sent at a time. OnRequestFinished drops it once
 * the server confirms it and calls send() again, so the queue drains one round trip at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;

public class Statistics : MonoBehaviour {


    /// <summary>
    /// Game key, sent as jogo when reading and as nome_do_jogo when inserting. Unlike the counters
    /// it is serialized, so its value is kept in the scene or prefab.
    /// </summary>
    public string Jogo;
    /// <summary>
    /// The counters are NonSerialized, so they start at zero on each load and get values only from
    /// the server reply or from other code. Each counter read in OnRequestFinishedGetStatistic has
    /// a matching parameter in MakeUrl, and a new counter needs both.
    /// </summary>
    [System.NonSerialized]	public int total_apostado; 
    [System.NonSerialized]	public int total_pago; 	   
    [System.NonSerialized]	public int credito_colocado; 
    [System.NonSerialized]	public int credito_cobrado; 
    [System.NonSerialized]	public int qt_jogada;
    
    /// <summary>
    /// Slots 1 to 4 carry three counters each and slots 5 to 11 only two; the read list and the
    /// write list follow the same split.
    /// </summary>
    [System.NonSerialized]	public int slot1_x2;
    [System.NonSerialized]	public int slot1_premio;
    [System.NonSerialized]	public int slot1_bonus;
    [System.NonSerialized]	public int slot2_x2;
    [System.NonSerialized]	public int slot2_premio;
    [System.NonSerialized]	public int slot2_bonus;
    [System.NonSerialized]	public int slot3_x2;
    [System.NonSerialized]	public int slot3_premio;
    [System.NonSerialized]	public int slot3_bonus;
    [System.NonSerialized]	public int slot4_x2;
    [System.NonSerialized]	public int slot4_premio;
    [System.NonSerialized]	public int slot4_bonus;
    [System.NonSerialized]	public int slot5_x2;
    [System.NonSerialized]	public int slot5_premio;
    [System.NonSerialized]	public int slot6_x2;
    [System.NonSerialized]	public int slot6_premio;
    [System.NonSerialized]	public int slot7_x2;
    [System.NonSerialized]	public int slot7_premio;
    [System.NonSerialized]	public int slot8_x2;
    [System.NonSerialized]	public int slot8_premio;
    [System.NonSerialized]	public int slot9_x2;
    [System.NonSerialized]	public int slot9_premio;
    [System.NonSerialized]	public int slot10_x2;
    [System.NonSerialized]	public int slot10_premio;
    [System.NonSerialized]	public int slot11_x2;
    [System.NonSerialized]	public int slot11_premio;

    [System.NonSerialized]	public int qt_acumulado1;
    [System.NonSerialized]	public int qt_acumulado2;
    [System.NonSerialized]	public int qt_acumulado3;
    [System.NonSerialized]	public int qt_acumulado4;

    [System.NonSerialized]	public int valor_pago_acumulado;

    [System.NonSerialized]	public int qt_joga_auto;


    //CAMPOS PARA COMPOR O TOTAL APOSTADO POR SLOT
    [System.NonSerialized]	public int apostado_slot1;
    [System.NonSerialized]	public int apostado_slot2;
    [System.NonSerialized]	public int apostado_slot3;
    [System.NonSerialized]	public int apostado_slot4;
    [System.NonSerialized]	public int apostado_slot5;
    [System.NonSerialized]	public int apostado_slot6;
    [System.NonSerialized]	public int apostado_slot7;
    [System.NonSerialized]	public int apostado_slot8;
    [System.NonSerialized]	public int apostado_slot9;
    [System.NonSerialized]	public int apostado_slot10;
    [System.NonSerialized]	public int apostado_slot11;

    [System.NonSerialized]	public int qt_bonus_estourado1;
    [System.NonSerialized]	public int qt_bonus_estourado2;
    [System.NonSerialized]	public int qt_bonus_estourado3;
    [System.NonSerialized]	public int qt_bonus_estourado4;

    [System.NonSerialized]	public int valor_credito_10;
    [System.NonSerialized]	public int valor_credito_25;
    [System.NonSerialized]	public int valor_credito_50;
    [System.NonSerialized]	public int valor_credito_1;

    /// <summary>
    /// Pending insert URLs, oldest first. Index 0 is the one in flight or the next to retry, and an
    /// entry leaves only when the server confirms it.
    /// </summary>
    List<string> _fila = new List<string>();
 
    /// <summary>
    /// Runs on every enable, so toggling the object reloads the counters from the server and
    /// replaces any local values counted since the last send. The reply arrives asynchronously, so
    /// the fields keep their previous values until the callback runs.
    /// </summary>
    private	void OnEnable(){
		string url = Configs.Instance.Server.address+"ler_estatistica_eltenor.php?login="+GlobalDatabase.Instance.DeviceID + "&jogo="+Jogo;

		BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new System.Uri(url), OnRequestFinishedGetStatistic);
		request.Tag = "GetStatistic";
		request.Send();
	}

    void OnRequestFinishedGetStatistic(HTTPRequest request, HTTPResponse response)
    {
        // A null response, which BestHTTP gives when the request fails, or a non-success status
        // leaves every counter unchanged, and nothing here retries the load.
        if (response != null && response.IsSuccess)
        {
            Leguar.TotalJSON.JSON json = Leguar.TotalJSON.JSON.ParseString(response.DataAsText.Trim());

            //pega objeto utilizando a string chave
            if (json.ContainsKey("success") && json.GetBool("success"))
            {
                // The server sends every value as a JSON string, so each one is read with
                // GetString and converted with int.Parse. A value that is not a plain integer
                // throws FormatException at that line; fields assigned above it keep their new
                // values and fields below it keep their previous values.
                Leguar.TotalJSON.JSON msg = json.GetJSON("msg");
                print("atecubanos");
                total_apostado = int.Parse(msg.GetString("total_apostado"));
                total_pago = int.Parse(msg.GetString("total_pago"));
                credito_colocado = int.Parse(msg.GetString("credito_colocado"));
                credito_cobrado = int.Parse(msg.GetString("credito_cobrado"));
                qt_jogada = int.Parse(msg.GetString("qt_jogada"));
                slot1_x2 = int.Parse(msg.GetString("slot1_x2"));
                slot1_premio = int.Parse(msg.GetString("slot1_premio"));
                slot1_bonus = int.Parse(msg.GetString("slot1_bonus"));

                slot2_x2 = int.Parse(msg.GetString("slot2_x2"));
                slot2_premio = int.Parse(msg.GetString("slot2_premio"));
                slot2_bonus = int.Parse(msg.GetString("slot2_bonus"));

                slot3_x2 = int.Parse(msg.GetString("slot3_x2"));
                slot3_premio = int.Parse(msg.GetString("slot3_premio"));
                slot3_bonus = int.Parse(msg.GetString("slot3_bonus"));

                slot4_x2 = int.Parse(msg.GetString("slot4_x2"));
                slot4_premio = int.Parse(msg.GetString("slot4_premio"));
                slot4_bonus = int.Parse(msg.GetString("slot4_bonus"));

                slot5_x2 = int.Parse(msg.GetString("slot5_x2"));
                slot5_premio = int.Parse(msg.GetString("slot5_premio"));

                slot6_x2 = int.Parse(msg.GetString("slot6_x2"));
                slot6_premio = int.Parse(msg.GetString("slot6_premio"));

                slot7_x2 = int.Parse(msg.GetString("slot7_x2"));
                slot7_premio = int.Parse(msg.GetString("slot7_premio"));

                slot8_x2 = int.Parse(msg.GetString("slot8_x2"));
                slot8_premio = int.Parse(msg.GetString("slot8_premio"));

                slot9_x2 = int.Parse(msg.GetString("slot9_x2"));
                slot9_premio = int.Parse(msg.GetString("slot9_premio"));

                slot10_x2 = int.Parse(msg.GetString("slot10_x2"));
                slot10_premio = int.Parse(msg.GetString("slot10_premio"));

                slot11_x2 = int.Parse(msg.GetString("slot11_x2"));
                slot11_premio = int.Parse(msg.GetString("slot11_premio"));

                qt_acumulado1 = int.Parse(msg.GetString("qt_acumulado1"));
                qt_acumulado2 = int.Parse(msg.GetString("qt_acumulado2"));
                qt_acumulado3 = int.Parse(msg.GetString("qt_acumulado3"));
                qt_acumulado4 = int.Parse(msg.GetString("qt_acumulado4"));

                valor_pago_acumulado = int.Parse(msg.GetString("valor_pago_acumulado"));

                qt_joga_auto = int.Parse(msg.GetString("qt_joga_auto"));

                //CAMPOS PARA COMPOR O TOTAL APOSTADO POR SLOT
                apostado_slot1= int.Parse(msg.GetString("apostado_slot1"));
                apostado_slot2= int.Parse(msg.GetString("apostado_slot2"));
                apostado_slot3= int.Parse(msg.GetString("apostado_slot3"));
                apostado_slot4= int.Parse(msg.GetString("apostado_slot4"));
                apostado_slot5= int.Parse(msg.GetString("apostado_slot5"));
                apostado_slot6= int.Parse(msg.GetString("apostado_slot6"));
                apostado_slot7= int.Parse(msg.GetString("apostado_slot7"));
                apostado_slot8= int.Parse(msg.GetString("apostado_slot8"));
                apostado_slot9= int.Parse(msg.GetString("apostado_slot9"));
                apostado_slot10= int.Parse(msg.GetString("apostado_slot10"));
                apostado_slot11= int.Parse(msg.GetString("apostado_slot11"));

                qt_bonus_estourado1= int.Parse(msg.GetString("qt_bonus_estourado1"));
                qt_bonus_estourado2= int.Parse(msg.GetString("qt_bonus_estourado2"));
                qt_bonus_estourado3= int.Parse(msg.GetString("qt_bonus_estourado3"));
                qt_bonus_estourado4= int.Parse(msg.GetString("qt_bonus_estourado4"));

                valor_credito_10 = int.Parse(msg.GetString("valor_credito_10"));
                valor_credito_25 = int.Parse(msg.GetString("valor_credito_25"));
                valor_credito_50 = int.Parse(msg.GetString("valor_credito_50"));
                valor_credito_1 = int.Parse(msg.GetString("valor_credito_1"));


            }

              
        }
    }

	/// <summary>
	/// Appends each counter as name=value in field order, formatted as decimal digits; for example,
	/// total_apostado of 150 adds &amp;total_apostado=150. The whole snapshot is sent each time,
	/// not the change since the last one.
	/// </summary>
	public string MakeUrl(){

		// The game is passed as nome_do_jogo here, while the read request in OnEnable uses jogo.
		string url = Configs.Instance.Server.address+"insere_estatistica_eltenor.php?login="+GlobalDatabase.Instance.DeviceID + "&nome_do_jogo="+Jogo;

		url = url+"&total_apostado="+total_apostado;
		url = url+"&total_pago="+total_pago;
		url = url+"&credito_colocado="+credito_colocado;
		url = url+"&credito_cobrado="+credito_cobrado;
		url = url+"&qt_jogada="+qt_jogada;
		url = url+"&slot1_x2="+slot1_x2;
		url = url+"&slot1_premio="+slot1_premio;
		url = url+"&slot1_bonus="+slot1_bonus;
		url = url+"&slot2_x2="+slot2_x2;
		url = url+"&slot2_premio="+slot2_premio;
		url = url+"&slot2_bonus="+slot2_bonus;
		url = url+"&slot3_x2="+slot3_x2;
		url = url+"&slot3_premio="+slot3_premio;
		url = url+"&slot3_bonus="+slot3_bonus;
		url = url+"&slot4_x2="+slot4_x2;
		url = url+"&slot4_premio="+slot4_premio;
		url = url+"&slot4_bonus="+slot4_bonus;
		url = url+"&slot5_x2="+slot5_x2;
		url = url+"&slot5_premio="+slot5_premio;
		url = url+"&slot6_x2="+slot6_x2;
		url = url+"&slot6_premio="+slot6_premio;
		url = url+"&slot7_x2="+slot7_x2;
		url = url+"&slot7_premio="+slot7_premio;
		url = url+"&slot8_x2="+slot8_x2;
		url = url+"&slot8_premio="+slot8_premio;
		url = url+"&slot9_x2="+slot9_x2;
		url = url+"&slot9_premio="+slot9_premio;
		url = url+"&slot10_x2="+slot10_x2;
		url = url+"&slot10_premio="+slot10_premio;
		url = url+"&slot11_x2="+slot11_x2;
		url = url+"&slot11_premio="+slot11_premio;

		url = url+"&qt_acumulado1="+qt_acumulado1;
		url = url+"&qt_acumulado2="+qt_acumulado2;
		url = url+"&qt_acumulado3="+qt_acumulado3;
		url = url+"&qt_acumulado4="+qt_acumulado4;

		url = url+"&valor_pago_acumulado="+valor_pago_acumulado;

		url = url+"&qt_joga_auto="+qt_joga_auto;

		url = url+"&apostado_slot1="+apostado_slot1;
		url = url+"&apostado_slot2="+apostado_slot2;
		url = url+"&apostado_slot3="+apostado_slot3;
		url = url+"&apostado_slot4="+apostado_slot4;
		url = url+"&apostado_slot5="+apostado_slot5;
		url = url+"&apostado_slot6="+apostado_slot6;
		url = url+"&apostado_slot7="+apostado_slot7;
		url = url+"&apostado_slot8="+apostado_slot8;
		url = url+"&apostado_slot9="+apostado_slot9;
		url = url+"&apostado_slot10="+apostado_slot10;
		url = url+"&apostado_slot11="+apostado_slot11;

		url = url+"&qt_bonus_estourado1="+qt_bonus_estourado1;
		url = url+"&qt_bonus_estourado2="+qt_bonus_estourado2;
		url = url+"&qt_bonus_estourado3="+qt_bonus_estourado3;
		url = url+"&qt_bonus_estourado4="+qt_bonus_estourado4;

		url = url+"&valor_credito_10="+valor_credito_10;
		url = url+"&valor_credito_25="+valor_credito_25;
		url = url+"&valor_credito_50="+valor_credito_50;
		url = url+"&valor_credito_1="+valor_credito_1;

		return url;

	}
    /// <summary>
    /// Snapshots the counters, queues the URL, then sends whatever is at the head of the queue.
    /// That is the new URL only when the queue was empty before.
    /// </summary>
    public void send(){

        var url = MakeUrl();

		// The check compares exact strings, so a snapshot identical to one still queued is not
		// added twice; two send() calls with no counter change between them leave one entry.
		if (!_fila.Contains(url))
		{
			_fila.Add(url);
		}

		// Example: if A failed earlier and the counters then changed to give B, _fila is [A, B]
		// and this sends A. B waits until A is confirmed.
		BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new System.Uri(_fila[0]), OnRequestFinished);
		request.Tag = "SendStatistics";
		request.Send(); 

    }

    void OnRequestFinished(HTTPRequest request, HTTPResponse response)
    {
		// On a failed or missing response the head stays queued. It is resent only on the next
		// send() call, which also queues the current snapshot if it differs.
		if (response == null || !response.IsSuccess)
		{
			print("erro de comunicação"+_fila[0]);
		}
		else
		{
			Leguar.TotalJSON.JSON json = Leguar.TotalJSON.JSON.ParseString(response.DataAsText.Trim());

			// Only this exact message counts as confirmation. Any other msg keeps the head queued
			// with no resend.
			string VResposta = json.GetString("msg");
			if (VResposta == "Jogada cadastrada")
			{
				if (_fila.Count > 0)
				{
					_fila.RemoveAt(0);
				}

				if (_fila.Count>0){

					// send() rebuilds the URL from the current counters, so continuing the chain
					// also queues any change made since the last snapshot. For example, [A, B]
					// with A confirmed becomes [B], then [B, C] if the counters now give C, and B
					// is sent next.
					send();

				}
			}
		}
    }


    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	    
	}



}
