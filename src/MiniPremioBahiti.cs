using UnityEngine;

/// <summary>
/// Mini card of one prize on the Bahiti prize table: lights, in the colour of its ball band, the
/// cells that are one ball away from that prize.
/// </summary>
public class MiniPremioBahiti : MonoBehaviour
{
    public SpriteRenderer[] pedras;

    public void reset()
    {
        for (int i = 0; i < pedras.Length; i++)
        {
            pedras[i].gameObject.SetActive(false);
        }
    }

    public void pisca(int a, Color cor)
    {
        pedras[a].color = cor;
        pedras[a].gameObject.SetActive(true);
    }

    public void remove(int a)
    {
        pedras[a].gameObject.SetActive(false);
    }

    public void desligaBloco(int[] a)
    {
        for (int i = 0; i < a.Length; i++)
        {
            remove(a[i]);
        }
    }
}
