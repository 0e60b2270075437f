/*
 * Loads the logged plays of one game from the server whenever the component is enabled, and shows
 * one list row per play. The response is parsed into GameLog objects, and a clone of the baseRow
 * template is made for each one. The clones are sorted by their date-time text and renumbered, and
 * clicking a row routes its index to AtualizarSlots. AtualizarSlots highlights that row and fills
 * the symbol grid and the credit, bet, win and bonus fields. Disabling the component destroys the
 * clones, so each enable rebuilds the list from a new request.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Jaltalor;
using BestHTTP;
using Leguar.TotalJSON;

public class ScrJogadasTigre : MonoBehaviour
{

	public Text txtCred, txtGanho, txtAposta, txtLinhas, txtUCob, txtUcred, txtBonus, capBonus;

	public SlotBonusTiger[] Slots;
    public GameObject baseRow, lstContent;

    /// <summary>
    /// After sorting, a row's position in this list equals its LogRow.index, and AtualizarSlots
    /// relies on that to look the row up.
    /// </summary>
    private List<GameObject> rows = new List<GameObject>();
    private List<LogRow> logRows = new List<LogRow>();

    /// <summary>
    /// Sent as the jogo query parameter, choosing which game's plays the server returns.
    /// </summary>
    public string jogo = "FortuneTiger";
					 

    void Awake()
    {


    }

    void OnEnable()
    {

        string url = Configs.Instance.Server.address
        + "ler_matematica.php?login="
        + GlobalDatabase.Instance.DeviceID + "&jogo=" +jogo;
        print(url);

        // The handler runs only when the response arrives, so rows stay empty until then.
        HTTPRequest request = new HTTPRequest(new System.Uri(url),
    (req, resp) =>
    {
        // A null or failed response only prints a message and creates no rows.
        if (resp != null && resp.IsSuccess)
        {



            Leguar.TotalJSON.JSON jss = Leguar.TotalJSON.JSON.ParseString(resp.DataAsText.Trim());
            if (jss.GetInt("success") == 1)
            {
                rows.Clear();
                JArray msg = jss.GetJArray("msg");

                for (int i = 0; i < msg.Length; i++)
                {
                    int id = 0;
                    float credInicial = 0;

                    GameLog jogada = new GameLog();
                    Leguar.TotalJSON.JSON json = msg.GetJSON(i);

                    // The grid is indexed [column, row], with 5 columns and 3 rows. The keys slot1
                    // to slot15 are read row by row, so slot7 (j=1, k=1) goes to slots[1,1] and
                    // slot6 goes to slots[0,1].
                    int[,] slots = new int[5,3];
                    int ix = 1;
                    for (int j = 0; j < 3; j++)
                    {
                        for (int k = 0; k < 5; k++)
                        {
                            int napar = -1;
                            // int.TryParse writes 0 on failure, so a missing or non-numeric field
                            // is stored as 0.
                            int.TryParse(json.GetString("slot" + ix.ToString()), out napar);
                            slots[k,j] = napar;
                            ix++;
                        }
                    }

                    jogada.slots = slots;

                    int.TryParse(json.GetString("id"), out id);
                    jogada.dataHora = json.GetString("data_hora_jogada");
                    float.TryParse(json.GetString("credito"), out credInicial);

                    // All four bonus values are stored, but only Bonus[0] is shown, in
                    // AtualizarSlots.
                    float[] bonus = new float[4];

                    float.TryParse(json.GetString("bonus1"), out bonus[0]);
                    float.TryParse(json.GetString("bonus2"), out bonus[1]);
                    float.TryParse(json.GetString("bonus3"), out bonus[2]);
                    float.TryParse(json.GetString("bonus4"), out bonus[3]);

                    jogada.Bonus = bonus;


                    float[] acum = new float[4];

                    float.TryParse(json.GetString("acumulado1"), out acum[0]);
                    float.TryParse(json.GetString("acumulado2"), out acum[1]);
                    float.TryParse(json.GetString("acumulado3"), out acum[2]);
                    float.TryParse(json.GetString("acumulado4"), out acum[3]);

                    jogada.acumulados = acum;

                    int ganho = 0;
                    int.TryParse(json.GetString("ganho"), out ganho);
                    jogada.Ganho = ganho;

                    float aposta = 0.0f;
                    float.TryParse(json.GetString("aposta"), out aposta);
                    jogada.Aposta = aposta;


                    int linhas = 0;
                    int.TryParse(json.GetString("linha"), out linhas);
                    jogada.Linhas = linhas;

                    int lastInsert = 0;
                    int.TryParse(json.GetString("credito_colocado"), out lastInsert);
                    jogada.lastInsert = lastInsert;

                    int lastCob = 0;
                    int.TryParse(json.GetString("credito_cobrado"), out lastCob);
                    jogada.lastCob = lastCob;

                    jogada.CreditoInicial = credInicial;
                    jogada.id = id;

                    GameObject go = Instantiate(baseRow, baseRow.transform.position, baseRow.transform.rotation, gameObject.transform.parent);

                    LogRow row = go.GetComponent<LogRow>();
                    // The index given here is the position in the server's array, and it is
                    // overwritten after sorting.
                    row.setList(i, jogada);
                    rows.Add(go);

                    // Removing the handler before adding it keeps AtualizarSlots subscribed only
                    // once per row.
                    row.onClick -= AtualizarSlots;
                    row.onClick += AtualizarSlots;

                }

                if (rows.Count > 0)
                {
                    // This compares the dataHora strings, so the row with the greatest text comes
                    // first.
                    rows = rows.OrderByDescending(r => r.GetComponent<LogRow>().log.dataHora).ToList();
                    int ix = 0;

                    foreach (GameObject row in rows)
                    {
                        row.transform.parent = baseRow.transform.parent;
                        row.transform.localScale = baseRow.transform.localScale;
                        // Renumbering makes each row's index match its new position in rows, which
                        // is the index AtualizarSlots receives on click.
                        row.GetComponent<LogRow>().index = ix;
                        row.SetActive(true);
                        ix++;
                    }

                    // Selects the first row after sorting, so the panel opens showing that play.
                    AtualizarSlots(0);
                }


            }
        }
        else
        {
            print("erro de comunicação");
        }


    });


        request.Tag = "GetSlotLog";
        request.Send();
    }

    void OnDisable()
    {
        // Destroying the clones here keeps the next OnEnable from piling new rows on top of old
        // ones.
        for (int i = 0; i < rows.Count; i++)
        {
            Destroy(rows[i]);
        }
        rows.Clear();
    }


    /// <summary>
    /// Fills nine slots from the first three columns of each row, using Slots[row*3+column] =
    /// faces[column,row]. For example, Slots[5] gets faces[2,1], and columns 3 and 4 are not shown.
    /// </summary>
    private void SetSlots(int[,] faces)
    {

        Slots[0].setFigByNum(faces[0, 0]);
        Slots[1].setFigByNum(faces[1, 0]);
        Slots[2].setFigByNum(faces[2, 0]);

        Slots[3].setFigByNum(faces[0, 1]);
        Slots[4].setFigByNum(faces[1, 1]);
        Slots[5].setFigByNum(faces[2, 1]);

        Slots[6].setFigByNum(faces[0, 2]);
        Slots[7].setFigByNum(faces[1, 2]);
        Slots[8].setFigByNum(faces[2, 2]);
    }

    /// <summary>
    /// index must be a valid position in rows. Every row is reset to normal before the chosen row
    /// is marked, so only one row appears selected.
    /// </summary>
    private void AtualizarSlots(int index)
    {
        if (rows.Count > 0)
        {
            foreach (GameObject row in rows)
            {
                row.GetComponent<LogRow>().setNormal();
            }
            rows[index].GetComponent<LogRow>().setSelected();

            LogRow lOg = rows[index].GetComponent<LogRow>();
            SetSlots(lOg.log.slots);

            // The int cast truncates, so a credit of 12.9 shows as 12.
            txtCred.text = ((int)lOg.log.CreditoInicial).ToString();
            txtGanho.text = lOg.log.Ganho.ToString();
            txtLinhas.text = lOg.log.Linhas.ToString();
            txtAposta.text = ((int)lOg.log.Aposta).ToString();

            // A Bonus[0] of -1 or below shows the localized "No" in upper case with a white
            // caption. Any other value is shown truncated, with a green caption.
            if (lOg.log.Bonus[0] > -1)
            {
                capBonus.color = Color.green;
                txtBonus.text = ((int)lOg.log.Bonus[0]).ToString();
            }
            else
            {
                capBonus.color = Color.white;
                txtBonus.text = Idioma.Get("No").ToUpper();
            }

            // Zero or negative amounts are shown as "-" rather than a number.
            if (lOg.log.lastCob > 0)
            {
                txtUCob.text = lOg.log.lastCob.ToString();
            }
            else
            {
                txtUCob.text = "-";

            }

            if (lOg.log.lastInsert > 0)
            {
                txtUcred.text = lOg.log.lastInsert.ToString();
            }
            else
            {
                txtUcred.text = "-";

            }


        }
        Debug.Log(index + " de " +rows.Count);
    }

	private void Update() {
		
	}
}
