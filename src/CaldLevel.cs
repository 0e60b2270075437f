using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Halloween cauldron: its fill shows how many pumpkins were thrown since the last fake
/// jackpot (one sprite per level; past the last the cauldron stays full).
/// </summary>
public class CaldLevel : MonoBehaviour
{
	public Image img;
	public Sprite[] levels;

	public void refreshLevel(int level)
	{
		img.sprite = levels[Mathf.Clamp(level, 0, levels.Length - 1)];
	}
}
