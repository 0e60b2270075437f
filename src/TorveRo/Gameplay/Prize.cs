/*
 * Holds the prize-table data types and a sprite-flipbook wheel animation. The state machine reads
 * Prize records and toggles their Enabled flag, for example for free-game prizes.
 * GrandWheelAnim.doSpin runs a coroutine that steps an Image through its sprite array. The spin
 * slows lap by lap, lands on the requested index and raises stopGW with it.
 */
using System.Collections;
using System.Collections.Generic;
using TorveRo.Gameplay;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.Gameplay {

    public class SlotIndex {
        public int Line { get; set; }
        public int Row { get; set; }
    }

	
		public class SpecialPrize : Prize
	{

	}	

	/// <summary>
	/// A prize of the table: the figure, how many of it (FigureTarget) and how they are counted.
	/// </summary>
	public class Prize {
		public Figure Figure { get; set; }
		public int FigureTarget { get; set; }
		public bool Enabled { get; set; }
		public PrizeCheckType CheckType { get; set; }
	}

	/// <summary>
	/// A prize that pays Reward times the bet.
	/// </summary>
	public class RewardPrize : Prize {
		public int Reward { get; set; }
	}
}

public class GrandWheelAnim : MonoBehaviour
{
	public delegate void OnStopGW(int a);

	public event OnStopGW stopGW;

	public Image position;

	/// <summary>
	/// The spin loops reach index 58, so this array needs at least 59 sprites, and the landing
	/// index passed to doSpin must also fall inside it.
	/// </summary>
	public Sprite[] positions;

	/// <summary>
	/// Index where the previous spin stopped; the next spin finishes that lap from here, so the
	/// wheel does not jump back to sprite 0.
	/// </summary>
	private int firstSprite;

	private void ShowPosition(int a)
	{
		position.sprite = positions[a];
	}

	public void doSpin(int a)
	{
		StartCoroutine(proc(a));
	}

	private IEnumerator proc(int cou)
	{
		float velocItera = 0.0001f;
		int sprite;
		if (firstSprite > 0)
		{
			for (int def = firstSprite; def < 59; def++)
			{
				sprite = def;
				ShowPosition(sprite);
				yield return new WaitForSeconds(velocItera);
			}
			firstSprite = 0;
			velocItera += 0.0001f;
		}
		for (int j = 0; j < 6; j++)
		{
			for (sprite = firstSprite; sprite < 59; sprite++)
			{
				ShowPosition(sprite);
				yield return new WaitForSeconds(velocItera);
			}
			firstSprite = 0;
			velocItera += 0.001f;
		}
		// Starting from about 0.0061 s after the six fast laps, the delay grows by 0.001 per step
		// until it passes 0.01 and then holds.
		for (int i = 0; i < 3; i++)
		{
			for (sprite = firstSprite; sprite < 59; sprite++)
			{
				ShowPosition(sprite);
				if (velocItera < 0.01f)
				{
					velocItera += 0.001f;
				}
				yield return new WaitForSeconds(velocItera);
			}
			firstSprite = 0;
		}
		// The last partial lap stops at cou and adds 0.002 s per step. Landing at 20 therefore
		// adds about 0.04 s of extra slowdown.
		for (sprite = firstSprite; sprite < cou; sprite++)
		{
			ShowPosition(sprite);
			yield return new WaitForSeconds(velocItera);
			velocItera += 0.002f;
		}
		ShowPosition(cou);
		firstSprite = cou;
		if (this.stopGW != null)
		{
			this.stopGW(cou);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
