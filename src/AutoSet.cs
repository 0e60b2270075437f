/*
 * Lets the player pick an auto-play count from a row of toggles. OnEnable shows only the first
 * maxBall+1 toggles and restores the last index. setCompra steps the selection forward. btConfirma
 * sends the chosen index through onSet, btCancela sends -1, and both hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoSet : MonoBehaviour
{
    public int maxBall;
    public Toggle[] tQnt;

    int vl = 0;

    public delegate void OnSetAuto(int a);
    public event OnSetAuto onSet;

    public void setCompra()
    {
        // The index wraps after maxBall: with maxBall 3 it runs 0, 1, 2, 3, 0.
        if (vl < maxBall)
        {
            vl++;
        }
        else
        {
            vl = 0;
        }

        for (int i = 0; i < tQnt.Length; i++)
        {
            tQnt[i].isOn = false;

            if (i == vl)
            {
                tQnt[i].isOn = true;
            }
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < tQnt.Length; i++)
        {
            tQnt[i].isOn = false;

            if (i == vl)
            {
                tQnt[i].isOn = true;
            }

            tQnt[i].gameObject.SetActive(i < (maxBall + 1));
        }

        tQnt[vl].isOn = true;
    }

    public void btConfirma()
    {
        // The result is the index of the first toggle that is on; if none is on, it equals
        // tQnt.Length.
        vl = 0;
        foreach (Toggle t in tQnt)
        {
            if (t.isOn)
            {
                break;
            }
            vl++;
        }

        if (onSet != null)
            onSet(vl);

        this.gameObject.SetActive(false);
    }

    public void btCancela()
    {
        if (onSet != null)
            onSet(-1);

        this.gameObject.SetActive(false);
    }
}
