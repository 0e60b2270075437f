/*
 * Shows a playing card image for a suit and number, choosing one of two layouts by rank. Numbers
 * up to 10 go through the A10 path, which builds a new texture at runtime by copying a suit
 * background sprite and pasting a corner number sprite on top of it. Numbers 11 to 13 go through
 * the JQK path, which picks a ready-made sprite by name. The built sprite and its texture belong
 * to this component, and they are destroyed before a replacement is made and when the component is
 * destroyed.
 */
using System;
using System.Collections.Generic;
using TorveRo.Gameplay.Dobra;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.UI.Dobra
{
    public class CardMilionario : MonoBehaviour
    {
        [SerializeField]
        private A10 a10 = null;

        [SerializeField]
        private JQK jqk = null;

        /// <summary>
        /// Last configuration passed to Set. Set compares against it to skip rebuilding, and
        /// CurrentConfiguration exposes it.
        /// </summary>
        private CardConfiguration config;

        /// <summary>
        /// Runtime-built sprite for the A10 layout, kept so ReleaseA10Sprite can destroy it
        /// together with its texture.
        /// </summary>
        private Sprite createdA10Sprite;

        public CardConfiguration CurrentConfiguration { get { return config; } }

        public void Set(CardConfiguration a)
        {
            // The same suit and number are already shown, so returning here avoids building and
            // discarding another texture. The first call always goes on because config starts
            // null.
            if (config != null && config.suit == a.suit && config.number == a.number)
            {
                return;
            }

            config = a;

            // Ace is 1, so A through 10 use the composed layout.
            if (a.number <= 10)
            {
                SetA10();
            }
            else
            {
                SetJQK();
            }
        }

        private void SetA10()
        {
            a10.backgroundImage.gameObject.SetActive(true);
            jqk.backgroundImage.gameObject.SetActive(false);

            // Destroys the previous composed sprite before the field is overwritten; otherwise its
            // texture would stay allocated.
            ReleaseA10Sprite();
            createdA10Sprite = CreateA10Sprite();
            a10.backgroundImage.sprite = createdA10Sprite;
        }

        private void ReleaseA10Sprite()
        {
            if (createdA10Sprite != null)
            {
                // Sprite.Create does not own its texture, so the texture and the sprite are
                // destroyed separately.
                Destroy(createdA10Sprite.texture);
                Destroy(createdA10Sprite);
                createdA10Sprite = null;
            }
        }

        private void OnDestroy()
        {
            ReleaseA10Sprite();
        }
        
        private void SetJQK()
        {
            a10.backgroundImage.gameObject.SetActive(false);
            jqk.backgroundImage.gameObject.SetActive(true);

            // For example, 12 of Heart gives "Q-Heart". If no sprite has that name, Find returns
            // null and the image gets no sprite.
            string spriteName = GetNumberString(config.number) + "-" + config.suit.ToString();
            print("JQK: " + spriteName);
            jqk.backgroundImage.sprite = jqk.backgroundSprites.Find(a => a.name.Equals(spriteName));
        }

        private string GetNumberString(int a)
        {
            switch (a)
            {
                case 1: return "A";
                case 11: return "J";
                case 12: return "Q";
                case 13: return "K";
                default: return a.ToString();
            }
        }

        private string GetSuitColor(SuitMilionario a)
        {
            switch (a)
            {
                case SuitMilionario.Spade:
                case SuitMilionario.Club:
                    return "Black";
                case SuitMilionario.Heart:
                case SuitMilionario.Diamond:
                    return "Red";
                default:
                    return string.Empty;
            }
        }

        private Sprite CreateA10Sprite()
        {
            string cardColorSprite = GetNumberString(config.number) + "-" + GetSuitColor(config.suit);
            print(cardColorSprite);
            print(config.suit.ToString());
            // The background is looked up by the suit name alone and the number by rank and suit
            // colour, so 1 of Spade gives "A-Black".
            Sprite cardColor = a10.backgroundSprites.Find(a => a.name.Equals(config.suit.ToString()));
            Sprite cardNumber = a10.numberSprites.Find(a => a.name.Equals(cardColorSprite));

            Texture2D result = new Texture2D ((int) cardColor.textureRect.width, (int) cardColor.textureRect.height);
            ApplySprite(result, cardColor, Vector2.zero);
            // The texture origin is bottom-left, so this y offset puts the number in the top-left
            // corner. A 200x300 background with a 60x80 number gives offset (0, 220), which fills
            // rows 220 to 299.
            ApplySprite(result, cardNumber, new Vector2(0, (int) cardColor.textureRect.height - (int) cardNumber.textureRect.height));
            // Apply uploads the SetPixel changes; without it the sprite would show the texture's
            // initial contents.
            result.Apply();

            Rect sizeInUnits = new Rect(0, 0, result.width, result.height);
            Vector2 pivot = new Vector2(result.width / 2f, result.height / 2f);
            return Sprite.Create(result, sizeInUnits, pivot);
        }

        private void ApplySprite(Texture2D target, Sprite a, Vector2 offset)
        {
            // Copies pixel by pixel from the sprite's rectangle inside its source texture, so
            // sprites packed in an atlas work. GetPixel needs that texture to be readable.
            var width = (int) a.textureRect.width;
            var height = (int) a.textureRect.height;
            var x = (int) a.textureRect.x;
            var y = (int) a.textureRect.y;
           
            for (int i = 0; i < width; i++)
            {
                for(int j = 0; j < height; j++)
                {
                    target.SetPixel(i + (int) offset.x, j + (int) offset.y, a.texture.GetPixel(i + x, j + y));
                }
            }           
        }
       
        [Serializable]
        public class A10
        {
            public Image backgroundImage;
            /// <summary>
            /// Background sprites are named after the suit; number sprites are named "rank-colour".
            /// </summary>
            public List<Sprite> backgroundSprites;
            public List<Sprite> numberSprites;
        }

        [Serializable]
        public class JQK
        {
            public Image backgroundImage;
            /// <summary>
            /// Whole-card sprites named "rank-suit".
            /// </summary>
            public List<Sprite> backgroundSprites;
        }
    }
}
