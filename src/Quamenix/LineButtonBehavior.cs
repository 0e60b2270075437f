/*
 * Swaps a line button's image between a normal and a pressed sprite. SetLineBackground replaces
 * both sprites and shows the normal one at once. SetSelected then picks between them using the
 * renderer cached in Start.
 */
using System.ComponentModel.Design.Serialization;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;

namespace Quamenix
{
    public class LineButtonBehavior : TouchPadMessageTarget
    {
        [SerializeField]private Sprite normalSprite;
        [SerializeField]private Sprite pressedSprite;
        public bool interactable = true;
        private SpriteRenderer spriteRenderer;

        void Start()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        internal void SetSelected(bool isSelected)
        {
            // Before Start runs the cached renderer is still unset, so this call changes nothing.
            if (spriteRenderer)
            {
                spriteRenderer.sprite = isSelected ? pressedSprite : normalSprite;
            }
        }

        internal void SetLineBackground(Sprite normal, Sprite pressed)
        {
            normalSprite = normal;
            pressedSprite = pressed;
            // The renderer is looked up here rather than taken from the cache, so this works even
            // before Start.
            SpriteRenderer spriteRend = GetComponent<SpriteRenderer>();
            if (spriteRend)
            {
                spriteRend.sprite = normal;
            }
        }
    }
}
