using System;
using System.Collections;
using BestHTTP;
using Leguar.TotalJSON;
using UnityEngine;

/// <summary>
/// The game's link to the cabinet server's remote credit while a game scene runs (the menu's heartbeat
/// does the same in the menu): polls verificar_realtime_novo.php and keeps the last "creditos" order
/// for the Integrator: a positive value is credit to insert (x100, as the menu does), -7 asks for the
/// cash-out. Also counts the seconds since the player's last activity.
/// </summary>
public class ServerGame : MonoBehaviour
{
	[SerializeField]
	private float interval = 5f;

	private int valor;
	private float lastActivity;

	private void Start()
	{
		StartCoroutine(RealtimeProcess());
	}

	private void Update()
	{
		lastActivity += Time.deltaTime;
	}

	public float getValor()
	{
		return valor;
	}

	public void resetValor()
	{
		valor = 0;
	}

	public void resetActivity()
	{
		lastActivity = 0;
	}

	private IEnumerator RealtimeProcess()
	{
		while (true)
		{
			string url = Configs.Instance.Server.Address + "verificar_realtime_novo.php?idprod=" + GlobalDatabase.Instance.DeviceID;
			HTTPRequest www = new HTTPRequest(new Uri(url));
			yield return www.Send();

			if (www.Response != null)
			{
				try
				{
					JSON json = JSON.ParseString(www.Response.DataAsText.Trim());
					string creditos = json.GetString("creditos");
					if (creditos != "SC")
					{
						int val = int.Parse(creditos);
						if (val > 0)
							valor += val * 100;
						else if (val == -7)
							valor = -7;
					}
				}
				catch (Exception e)
				{
					Debug.LogWarning("ServerGame: " + e.Message);
				}
			}

			yield return new WaitForSeconds(interval);
		}
	}
}
