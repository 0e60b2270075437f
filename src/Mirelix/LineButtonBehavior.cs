/*
 * Swaps a line button's sprite between a normal and a pressed image, and lets callers replace both
 * images at runtime.
 */
using UnityEngine;
namespace Mirelix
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
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        /// <summary>
        /// Does nothing until Start has cached the renderer, or when the object has no
        /// SpriteRenderer.
        /// </summary>
        internal void UpdateGraphic(bool inPressedState)
        {
            if (spriteRenderer)
            {
                spriteRenderer.sprite = inPressedState ? pressedSprite : normalSprite;
            }
        }

        /// <summary>
        /// Looks up the renderer directly, so this also works before Start runs, and shows the
        /// default icon at once.
        /// </summary>
        internal void setIconLine(Sprite defaultIcon, Sprite pressedIcon) {
            normalSprite = defaultIcon;
            pressedSprite = pressedIcon;
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr) {
                sr.sprite = defaultIcon;
            } 
        }

    } // class end
}//namespace end
