/*
 * Wraps a UI Button and its Image: clicks are forwarded through the OnClick event, and SetSprite
 * swaps the normal, pressed and disabled sprites together by entry name. Awake is virtual, and an
 * override must call it or button and image stay null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI
{
    public class GameButton : MonoBehaviour
    {
        [SerializeField] private List<ButtonSprites> sprites;

        public event Action OnClick;

        protected Button button;
        protected Image image;

        public bool Interactable
        {
            get => button.interactable;
            set => button.interactable = value;
        }

        protected virtual void Awake()
        {
            button = GetComponent<Button>();
            image = GetComponent<Image>();
            button.onClick.AddListener(HandleOnClick);
        }

        void HandleOnClick()
        {
            OnClick?.Invoke();
        }

        public void SetSprite(string a)
        {
            var name = a;
            // The name must match an entry exactly; with no match s is null and the next line
            // throws. The new SpriteState leaves the highlighted and selected sprites unset.
            var s = sprites.Find((b) => b.name.Equals(name));
            button.spriteState = new SpriteState() { pressedSprite = s.pressedSprite, disabledSprite = s.disabledSprite };
            image.sprite = s.normalSprite;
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
