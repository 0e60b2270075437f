/*
 * One clickable list row for a GameLog. setList fills the first three texts with id, dataHora and
 * Ganho and colours the background by index parity, setSelected turns it red, and setNormal
 * restores the parity colour. Clicks are passed on through onClick with the stored index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogRow : MonoBehaviour {

    public Text[] listItem;
    public Image bg;

    public delegate void OnItemClick(int i);
    public event OnItemClick onClick;
    public int index;
    public GameLog log;

    /// <summary>
    /// Nothing happens when no handler is subscribed.
    /// </summary>
    public void OnClick()
    {
        if(onClick != null)
            this.onClick(index);
    }

    /// <summary>
    /// listItem needs at least three Text entries. An even index gives blue and an odd one black,
    /// e.g. 4 is blue and 5 is black.
    /// </summary>
    public void setList(int index, GameLog log)
    {
        this.index = index;
        this.log = log;

        if (index % 2 == 0)
            bg.color = Color.blue;
        else
            bg.color = Color.black;

        // The text turns green when either lastCob or lastInsert is non-zero.
        if(log.lastCob != 0 || log.lastInsert != 0)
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

    public void setNormal()
    {
        if (index % 2 == 0)
            bg.color = Color.blue;
        else
            bg.color = Color.black;
    }
	
}
