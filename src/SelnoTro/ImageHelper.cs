/*
 * Sets the alpha, or the inspector color, on this object's Image or on every Image beneath it,
 * either at once or after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelnoTro
{

  public class ImageHelper : MonoBehaviour
  {
    #region Variables

    [SerializeField]
    private Color32 color;

    #endregion

    #region Methods
    public void SetAlpha(float alpha)
    {
      Image _img = GetComponent<Image>();
      if (_img != null)
      {
        // Only alpha changes, and the clamp keeps it within 0 to 1, so 1.5 becomes 1 and -0.2
        // becomes 0.
        _img.color = new Color(_img.color.r, _img.color.g, _img.color.b, Mathf.Clamp01(alpha));
      }
    }

    public void SetAlphaWithChildren(float alpha)
    {
      // GetComponentsInChildren also returns this object's own Image and, by default, skips
      // inactive children.
      Image[] _im = GetComponentsInChildren<Image>();
      foreach (var Item in _im)
      {
        if (Item != null)
        {
          Item.color = new Color(Item.color.r, Item.color.g, Item.color.b, Mathf.Clamp01(alpha));
        }
      }
    }

    public void SetColor()
    {
      Image _img = GetComponent<Image>();
      if (_img != null)
      {
        _img.color = color;
      }
    }

    public void SetColorWithChildren()
    {
      Image[] _im = GetComponentsInChildren<Image>();
      foreach (var Item in _im)
      {
        if (Item != null)
        {
          Item.color = color;
        }
      }
    }

    /// <summary>
    /// Hands the parameterless version to DelayAction along with the delay.
    /// </summary>
    public void SetColor(float delay)
    {
      gameObject.DelayAction(delay, () => SetColor());
    }

    public void SetColorWithChildren(float delay)
    {
      gameObject.DelayAction(delay, () => SetColorWithChildren());
    }

    #endregion
  }

}
