/*
 * Extension methods make a UI Button look toggled by swapping its displayed sprite between a
 * normal and a pressed image. Both methods get the two original sprites from a SourceButtonImages
 * component through getButtonSprites. The first call on a button creates that component and fills
 * it from the button's current look. SetPressed shows the pressed sprite and makes the
 * press-feedback sprite the normal one; Release puts both back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quamenix
{
    public static class ButtonExtensions
    {
        public static void Release(this Button button)
        {
            // A null button yields null, so the method exits without touching anything.
            SourceButtonImages buttonImages = getButtonSprites(button);
            if (!buttonImages)
                return;

            Image buttonImage = button.GetComponent<Image>();
            buttonImage.sprite = buttonImages.normalSprite;
            
            // SpriteState is a struct, so it has to be copied, changed and assigned back for the
            // change to reach the button.
            var ss = button.spriteState;
            ss.pressedSprite = buttonImages.pressedSprite;
            button.spriteState = ss;
        }

        public static void SetPressed(this Button button)
        {
            SourceButtonImages buttonImages = getButtonSprites(button);
            if (!buttonImages)
                return;

            Image buttonImage = button.GetComponent<Image>();
            buttonImage.sprite = buttonImages.pressedSprite;

            var ss = button.spriteState;
            ss.pressedSprite = buttonImages.normalSprite;
            button.spriteState = ss;
        }

        static SourceButtonImages getButtonSprites(Button button)
        {
            SourceButtonImages sprites = null;
            if (button)
            {
                sprites = button.GetComponent<SourceButtonImages>();
                if (sprites)
                    return sprites;

                // The snapshot is taken only once, while no SourceButtonImages exists. Later calls
                // return the stored pair even after SetPressed has changed the Image sprite, so
                // the original sprites are never overwritten.
                sprites = button.GetOrAddComponent<SourceButtonImages>();
                sprites.normalSprite = button.GetComponent<Image>().sprite;
                sprites.pressedSprite = button.spriteState.pressedSprite;
            }

            return sprites;
        }
    }
}
