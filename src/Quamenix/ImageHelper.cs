/*
 * Recolors UI Images on this GameObject, or on it and its children. The alpha setters keep RGB and
 * clamp alpha, the color setters apply the serialized color, and the float overloads pass their
 * argument to DelayAction.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Quamenix
{
    public class ImageHelper : MonoBehaviour
    {
        /// <summary>
        /// Color32 is converted implicitly to Color when assigned to Image.color.
        /// </summary>
        [SerializeField]
        private Color32 color;

        public void SetAlpha(float a)
        {
            Image image = GetComponent<Image>();
            if(image)
            {
                // Alpha is clamped to 0..1, so 1.5 becomes 1 and -0.2 becomes 0.
                image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Clamp01(a));
            }
        }

        public void SetAlphaWithChildren(float a)
        {
            // Includes this object's own Image and, by default, only active children.
            Image[] m_images = GetComponentsInChildren<Image>();

            foreach(var a1 in m_images)
            {
                if (a1)
                {
                    a1.color = new Color(a1.color.r, a1.color.g, a1.color.b, Mathf.Clamp01(a));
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
            Image[] m_images = GetComponentsInChildren<Image>();

            foreach (var a1 in m_images)
            {
                if (a1)
                {
                    a1.color = color;
                }
            }
        }

        public void SetColor(float a)
        {
            // The color is read when the delayed action runs, not when it is scheduled.
            gameObject.DelayAction(a, ()=> {  SetColor();});
        }

        public void SetColorWithChildren(float a)
        {
            gameObject.DelayAction(a, () => { SetColorWithChildren(); });
        }

    }
}
