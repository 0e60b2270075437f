using UnityEngine;

/// <summary>
/// Big Bingo prize table: marks each prize (index 0..11, as in the card's premios) once it is won.
/// </summary>
public class MiniPremioCtl : MonoBehaviour
{
    public GameObject[] feitos;

    public void resetAll()
    {
        for (int i = 0; i < feitos.Length; i++)
        {
            feitos[i].SetActive(false);
        }
    }

    public void setFeito(int p)
    {
        feitos[p].SetActive(true);
    }
}
