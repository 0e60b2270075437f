using UnityEngine;
using UnityEngine.UI;

namespace Mirelix
{
    public class ImageHelper : MonoBehaviour
    {
        /// <summary>
        /// Colour used by both SetColor overloads.
        /// </summary>
        [SerializeField] Color32 color;

        /// <summary>
        /// Set alpha to image
        /// </summary>
        public void SetAlpha(float a)
        {
            Image im = GetComponent<Image>();
            if (im)
            {
                // Keeps the current RGB and clamps alpha, so 1.5 becomes 1 and -0.2 becomes 0.
                im.color = new Color(im.color.r, im.color.g, im.color.b, Mathf.Clamp01(a));
            }
        }

        /// <summary>
        /// Set alpha to image with children
        /// </summary>
        public void SetAlphaWithChildren(float a)
        {
            // Includes the Image on this object itself; inactive children are not returned.
            Image[] ims = GetComponentsInChildren<Image>();

            foreach (var im in ims)
            {
                if (im)
                {
                    im.color = new Color(im.color.r, im.color.g, im.color.b, Mathf.Clamp01(a));
                }
            }
        }

        /// <summary>
        /// Set color
        /// </summary>
        public void SetColor()
        {
            Image im = GetComponent<Image>();
            if (im)
            {
                im.color = color;
            }
        }

        /// <summary>
        /// Set color of image with children
        /// </summary>
        public void SetColorWithChildren()
        {
            Image[] ims = GetComponentsInChildren<Image>();

            foreach (var im in ims)
            {
                if (im)
                {
                    im.color = color;
                }
            }
        }

        #region Delayed
        /// <summary>
        /// Set color delayed 
        /// </summary>
        public void SetColor(float time)
        {
            // The lambda reads color when it runs, so a later change to color is the one applied.
            gameObject.DelayAction(time, () => SetColor());
        }

        /// <summary>
        /// Set color of image with children delayed
        /// </summary>
        public void SetColorWithChildren(float time)
        {
            gameObject.DelayAction(time, () => SetColorWithChildren());
        }
        #endregion Delayed
    }
}
