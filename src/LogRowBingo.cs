/*
 * Bingo version of LogRow for a BingoLog, with the same displayed fields, parity background,
 * selection colour and click event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogRowBingo : MonoBehaviour
{

    public Text[] listItem;
    public Image bg;

    public delegate void OnItemClick(int i);
    public event OnItemClick onClick;
    public int index;
    public BingoLog log;

    public void OnClick()
    {
        if (onClick != null)
            this.onClick(index);
    }

    /// <summary>
    /// listItem needs at least three Text entries; an even index gives a blue background and an odd
    /// one black.
    /// </summary>
    public void setList(int index, BingoLog log)
    {
        this.index = index;
        this.log = log;

        if (index % 2 == 0)
            bg.color = Color.blue;
        else
            bg.color = Color.black;

        // lastCob and lastInsert are strings compared with "0", so null, empty or "00" also count
        // as non-zero and turn the text green.
        if (log.lastCob != "0" || log.lastInsert != "0")
        {
            listItem[0].color = Color.green;
            listItem[1].color = Color.green;
            listItem[2].color = Color.green;
        }
        else
        {
            listItem[0].color = Color.white;
            listItem[1].color = Color.white;
            listItem[2].color = Color.white;
        }

        listItem[0].text = log.id.ToString();
        listItem[1].text = log.dataHora;
        listItem[2].text = log.Ganho.ToString();
    }

    public void setSelected()
    {
        bg.color = Color.red;
    }

    /// <summary>
    /// Restores the colour setList chose for this index, undoing setSelected.
    /// </summary>
    public void setNormal()
    {
        if (index % 2 == 0)
            bg.color = Color.blue;
        else
            bg.color = Color.black;
    }

}
