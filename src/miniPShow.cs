using UnityEngine;

/// <summary>
/// Mini card of one prize on the prize table (ShowBall, BigBingo BS): lights the cells that are one
/// ball away from that prize.
/// </summary>
public class miniPShow : MonoBehaviour
{
    public GameObject[] pedras;

    public void reset()
    {
        for (int i = 0; i < pedras.Length; i++)
        {
            pedras[i].SetActive(false);
        }
    }

    public void pisca(int a)
    {
        pedras[a].SetActive(true);
    }

    public void remove(int a)
    {
        pedras[a].SetActive(false);
    }

    public void desligaBloco(int[] a)
    {
        for (int i = 0; i < a.Length; i++)
        {
            remove(a[i]);
        }
    }
}
