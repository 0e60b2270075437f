/*
 * Sets either an alpha or the serialized color on this object's UI Image, or on every Image in it
 * and its children, at once or after a delay through DelayAction.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Jaltalor
{
	public class ImageHelper : MonoBehaviour
	{
		[SerializeField]
		private Color32 color;

		public ImageHelper()
		{ }

		public void SetAlpha(float aValue)
		{
			Image image = GetComponent<Image>();
			if (image)
			{
				// Keeps RGB and clamps alpha into 0..1, so 1.5 becomes 1 and -0.2 becomes 0.
				image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Clamp01(aValue));
			}
		}

		public void SetAlphaWithChildren(float aValue)
		{
			// GetComponentsInChildren includes this object itself and skips inactive children by
			// default.
			var images = GetComponentsInChildren<Image>();

			foreach (var image in images)
			{
				if (image)
				{
					image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Clamp01(aValue));
				}
			}
		}

		public void SetColor()
		{
			Image image = GetComponent<Image>();
			if (image)
			{
				image.color = color;
			}
		}

		public void SetColorWithChildren()
		{
			var images = GetComponentsInChildren<Image>();

			foreach (var image in images)
			{
				if (image)
				{
					image.color = color;
				}
			}
		}

		public void SetColor(float aTime)
		{
			gameObject.DelayAction(aTime, () => { SetColor(); });
		}

		public void SetColorWithChildren(float aTime)
		{
			gameObject.DelayAction(aTime, () => { SetColorWithChildren(); });
		}
	}

}
