using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reel cell of the play-history screen: shows the figure whose number the log holds.
/// </summary>
public class SlotBonusTiger : MonoBehaviour
{
    public Image img;
    public Sprite[] figuras;

    public void setFigByNum(int num)
    {
        img.sprite = figuras[num];
    }
}
