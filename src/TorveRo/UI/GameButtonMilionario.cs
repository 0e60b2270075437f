/*
 * Wraps a Button and an Image on the same object, forwarding clicks to the OnClick event and
 * swapping the button's sprite set by name. Awake caches both components and registers the click
 * listener, so SetSprite and Interactable need it to have run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI
{
    public class GameButtonMilionario : MonoBehaviour
    {
        public event Action OnClick;

        [SerializeField]
        private List<ButtonSprites> sprites = null;

        protected Button button;
        protected Image image;

        public bool Interactable { get { return button.interactable; } set { button.interactable = value; } }

        /// <summary>
        /// Subclasses that override this must call the base version, or button and image stay null.
        /// </summary>
        protected virtual void Awake()
        {
            button = GetComponent<Button>();
            image = GetComponent<Image>();
            button.onClick.AddListener(HandleOnClick);
        }

        private void HandleOnClick()
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }

        public void SetSprite(string a)
        {
            var target = a;

            var fromSprites = sprites.Find(b => b.name.Equals(target));

            // An unknown name leaves the current sprites unchanged.
            if (fromSprites == null)
            {
                return;
            }

            button.transition = Selectable.Transition.SpriteSwap;
            // Only the pressed and disabled sprites are set here. The normal sprite goes on the
            // Image, which SpriteSwap uses as the default look.
            button.spriteState = new SpriteState
            {
                pressedSprite = fromSprites.pressedSprite,
                disabledSprite = fromSprites.disabledSprite
            };

            image.sprite = fromSprites.normalSprite;
        }

        [Serializable]
        public class ButtonSprites
        {
            public string name;
            public Sprite normalSprite;
            public Sprite pressedSprite;
            public Sprite disabledSprite;
        }
    }
}
