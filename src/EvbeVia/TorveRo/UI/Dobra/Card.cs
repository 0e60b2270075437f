/*
 * Shows one playing card as UI. Cards numbered up to 10 get a sprite built at runtime from a suit
 * background and a number sprite, while higher numbers use a ready-made face sprite. Set is the
 * entry point: it skips repeats and routes to SetA10 or SetJQK, and each of those shows one of the
 * two Image objects and hides the other. The built sprite and its texture belong to this component
 * and are destroyed when replaced or when the object is destroyed.
 */
using System;
using System.Collections.Generic;
using EvbeVia.TorveRo.Gameplay.Dobra;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.Dobra
{
    public class Card : MonoBehaviour
    {
        [SerializeField] private A10 a10;
        [SerializeField] private JQK jqk;

        /// <summary>
        /// Last configuration applied. It is null until the first Set, which lets that first call
        /// pass the duplicate check.
        /// </summary>
        CardConfiguration config;
        /// <summary>
        /// Runtime-built sprite for the A10 path. Only this component creates it, so it must be
        /// destroyed here along with its texture.
        /// </summary>
        Sprite generatedSprite;
        public CardConfiguration CurrentConfiguration => config;

        void OnDestroy()
        {
            ReleaseGenerated(generatedSprite);
        }

        /// <summary>
        /// Destroys both the texture and the sprite because each was created at runtime. Null is
        /// ignored, which covers a failed build and a card that never took the A10 path.
        /// </summary>
        void ReleaseGenerated(Sprite sp)
        {
            if (sp == null)
                return;
            Destroy(sp.texture);
            Destroy(sp);
        }

        public void Set(CardConfiguration a)
        {
            // Same suit and number means the visible card is already right, so the sprite rebuild
            // and its pixel copy are skipped.
            if (config != null && config.suit == a.suit && config.number == a.number)
                return;
            config = a;
            // Numbers 1 to 10, ace included, take the composed path; 11 to 13 use face sprites.
            if (a.number <= 10)
                SetA10();
            else
                SetJQK();
        }

        void SetA10()
        {
            a10.backgroundImage.gameObject.SetActive(true);
            jqk.backgroundImage.gameObject.SetActive(false);
            // The old sprite is released only after the new one is assigned, so the Image never
            // points at a destroyed sprite.
            var old = generatedSprite;
            generatedSprite = CreateA10Sprite();
            a10.backgroundImage.sprite = generatedSprite;
            ReleaseGenerated(old);
        }

        void SetJQK()
        {
            a10.backgroundImage.gameObject.SetActive(false);
            jqk.backgroundImage.gameObject.SetActive(true);
            // Face sprites are looked up by a name fragment, such as "Q-Heart" for 12 of hearts,
            // and the first list entry containing it wins. Any earlier composed sprite stays alive
            // until the next A10 card or OnDestroy.
            var name = GetNumberString(config.number) + "-" + config.suit;
            jqk.backgroundImage.sprite = jqk.backgroundSprites.Find((a) => a.name.Contains(name));
        }

        string GetNumberString(int a)
        {
            if (a == 1)
                return "A";
            else if (a == 11)
                return "J";
            else if (a == 12)
                return "Q";
            else if (a == 13)
                return "K";
            else
                return a.ToString();
        }
        /// <summary>
        /// Maps suits to the colour part of number sprite names; any other value gives an empty
        /// string.
        /// </summary>
        string GetSuitColor(Suit a)
        {
            switch (a)
            {
                case Suit.Spade:
                case Suit.Club:
                    return "Black";
                case Suit.Heart:
                case Suit.Diamond:
                    return "Red";
                default:
                    return string.Empty;
            }
        }

        Sprite CreateA10Sprite()
        {
            try
            {
                // For 1 of diamonds this builds "A-Red". The background is the first sprite whose
                // name contains the suit name, here "Diamond".
                var suitName = GetNumberString(config.number) + "-" + GetSuitColor(config.suit);
                var background = a10.backgroundSprites.Find((a) => a.name.Contains(config.suit.ToString()));
                var number = a10.numberSprites.Find((a) => a.name.Contains(suitName));

                // The new texture takes the background's size, so the number sprite must fit
                // inside it.
                var texture = new Texture2D((int)background.textureRect.width, (int)background.textureRect.height);
                ApplySprite(texture, background, Vector2.zero);
                // Texture y grows upward, so this puts the number in the top-left corner. A
                // 200x300 background with a 60x80 number places it at (0, 220).
                ApplySprite(texture, number, new Vector2(0f, (int)background.textureRect.height - (int)number.textureRect.height));
                // Apply uploads the SetPixel changes; without it the sprite would not show the
                // copied pixels.
                texture.Apply();

                var size = new Rect(0f, 0f, texture.width, texture.height);
                var pivot = new Vector2(texture.width / 2f, texture.height / 2f);
                return Sprite.Create(texture, size, pivot);
            }
            catch
            {
                // Any failure, such as a missing sprite, is logged with the object name and card
                // code, and the method returns null, leaving the A10 image empty.
                Debug.LogError(gameObject.name + " #" + GetNumberString(config.number) + "-" + GetSuitColor(config.suit) + "#");
            }
            return null;
        }
        /// <summary>
        /// Copies the sprite's rectangle out of its source texture pixel by pixel to pos in the
        /// target. GetPixel needs the source texture to be readable.
        /// </summary>
        void ApplySprite(Texture2D texture, Sprite sp, Vector2 pos)
        {
            int w = (int)sp.textureRect.width;
            int h = (int)sp.textureRect.height;
            int x = (int)sp.textureRect.x;
            int y = (int)sp.textureRect.y;
            for (int j = 0; j < w; j++)
                for (int k = 0; k < h; k++)
                {
                    var pixel = sp.texture.GetPixel(j + x, k + y);
                    texture.SetPixel(j + (int)pos.x, k + (int)pos.y, pixel);
                }
        }

        [Serializable]
        public class A10
        {
            public Image backgroundImage;
            public List<Sprite> backgroundSprites;
            public List<Sprite> numberSprites;
        }

        [Serializable]
        public class JQK
        {
            public Image backgroundImage;
            public List<Sprite> backgroundSprites;
        }
    }
}
