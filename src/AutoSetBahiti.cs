/*
 * Works like AutoSet, but the selection cycles over a fixed 0 to 11 and every toggle stays
 * visible. btConfirma reports the index of the first toggle that is on through onSet, btCancela
 * reports -1, and both hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoSetBahiti : MonoBehaviour
{
    public Toggle[] tQnt;

    int vl = 0;

    public delegate void OnSetAuto(int a);
    public event OnSetAuto onSet;

    public void setCompra()
    {
        // The selection steps 0, 1, …, 11 and then wraps to 0, so twelve toggles are expected.
        if (vl < 11)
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
        }

        // vl must be below tQnt.Length here, or indexing throws.
        tQnt[vl].isOn = true;
    }

    public void btConfirma()
    {
        // The result counts the toggles before the first one that is on; with none on, it equals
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
