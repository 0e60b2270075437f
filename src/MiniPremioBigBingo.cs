using UnityEngine;

/// <summary>
/// Mini card of one Big Bingo prize: lights the cells that are one ball away from that prize.
/// </summary>
public class MiniPremioBigBingo : MonoBehaviour
{
    public GameObject[] pedras;

    public void reset()
    {
        for (int i = 0; i < pedras.Length; i++)
        {
            pedras[i].SetActive(false);
        }
    }

    public void setMelado(int p)
    {
        pedras[p].SetActive(true);
    }

    public void removeMelado(int p)
    {
        pedras[p].SetActive(false);
    }
}
