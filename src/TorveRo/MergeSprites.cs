/*
 * Builds a new sprite at Awake and gives it to image. It copies spriteA's pixels into a fresh
 * texture of spriteA's size, then draws spriteB over them, aligned to the top-left corner.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class MergeSprites : MonoBehaviour
    {
        public Image image;
        public Sprite spriteA;
        public Sprite spriteB;

        void Awake()
        {
            // Cria uma nova textura com as dimensões da spriteA
            Texture2D combinedTexture = new Texture2D((int)spriteA.textureRect.width, (int)spriteA.textureRect.height);
            ApplySprite(combinedTexture, spriteA, Vector2.zero);
            // Texture rows count up from the bottom, so a y offset of heightA minus heightB puts
            // spriteB's top edge on the top row. Heights of 100 and 40 start spriteB at row 60.
            ApplySprite(combinedTexture, spriteB, new Vector2(0, (int)spriteA.textureRect.height - (int)spriteB.textureRect.height));
            // Apply uploads the SetPixel changes. Without it the sprite would show the texture's
            // initial contents.
            combinedTexture.Apply();

            // Cria uma nova sprite com a textura combinada
            Rect rect = new Rect(0, 0, combinedTexture.width, combinedTexture.height);
            // Sprite.Create reads the pivot as a normalized value from 0 to 1: the centre is 0.5, 0.5.
            Vector2 pivot = new Vector2(0.5f, 0.5f);
            Sprite combinedSprite = Sprite.Create(combinedTexture, rect, pivot);

            image.sprite = combinedSprite;
        }

        void ApplySprite(Texture2D texture, Sprite sprite, Vector2 offset)
        {
            // Reads only the sprite's own rect inside its source texture, which matters for atlas
            // sprites. GetPixel needs that texture to be readable.
            int spriteWidth = (int)sprite.textureRect.width;
            int spriteHeight = (int)sprite.textureRect.height;
            int x = (int)sprite.textureRect.x;
            int y = (int)sprite.textureRect.y;

            for (int i = 0; i < spriteWidth; i++)
            {
                for (int j = 0; j < spriteHeight; j++)
                {
                    // Each pixel, alpha included, overwrites what is there, so spriteB replaces
                    // spriteA's pixels rather than blending with them.
                    texture.SetPixel(i + (int)offset.x, j + (int)offset.y, sprite.texture.GetPixel(i + x, j + y));
                }
            }
        }
    }
}
