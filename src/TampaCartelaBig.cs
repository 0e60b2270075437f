using UnityEngine;

/// <summary>
/// Cover of a Big Bingo card: shows the art of the bet placed on it (one sprite per bet 0..10).
/// </summary>
public class TampaCartelaBig : MonoBehaviour
{
    public SpriteRenderer tampa;
    public Sprite[] tampas;

    public void setBet(int a)
    {
        tampa.sprite = tampas[a];
    }
}
