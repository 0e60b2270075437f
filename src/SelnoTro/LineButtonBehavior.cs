/*
 * Shows a normal or pressed sprite on this object's SpriteRenderer; SetSprites installs both
 * images and SetPressed picks one.
 */
using UnityEngine;

// Works with touchpad support
namespace SelnoTro
{
	public class LineButtonBehavior : TouchPadMessageTarget
	{
		[SerializeField]
		Sprite normalSprite;
		[SerializeField]
		Sprite pressedSprite;

		SpriteRenderer spriteRenderer;
		public bool interactable = true;

		void Start()
		{
			// Cached here, so SetPressed has no effect before Start runs.
			spriteRenderer = GetComponent<SpriteRenderer>();
		}

		internal void SetPressed(bool pressed)
		{
			if (spriteRenderer)
			{
				spriteRenderer.sprite = pressed ? pressedSprite : normalSprite;
			}
		}

		internal void SetSprites(Sprite normal, Sprite pressed)
		{
			normalSprite = normal;
			pressedSprite = pressed;
			// Looks the renderer up itself, so this works even before Start.
			SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
			if (spriteRenderer)
			{
				spriteRenderer.sprite = normal;
			}
		}
	}
}
