/*
 * Flashes a sprite for a win sector: after the base class finds the wheel and its win sector,
 * Starting gets the SpriteRenderer and calls FlashingAlpha on a ColorFlasher, and Cancel, run from
 * OnDestroy, stops the flasher and tweens and makes the sprite transparent.
 */
using UnityEngine;

namespace Quamenix
{
    public class WinLightSector : WinSectorBehavior
    {
        SpriteRenderer lightSprite;
        
        ColorFlasher flasher;
        
        protected override void Starting()
        {
            base.Starting();

            lightSprite = GetComponent<SpriteRenderer>();

            if (!lightSprite)
            {
                // Without a sprite no flasher is made, which is why Cancel checks flasher for
                // null.
                return;
            }

            InitFlasher();
        }

        protected override void Cancel()
        {
            base.Cancel();
            
            if (!this)
            {
                return;
            }

            if (flasher != null)
            {
                flasher.Cancel();
            }
            
            SimpleTween.Cancel(gameObject, false);

            if (lightSprite)
            {
                lightSprite.color = new Color(1f, 1f, 1f, 0f);
            }
        }

        private void InitFlasher()
        {
            flasher = new ColorFlasher(gameObject, null, null, new[] {lightSprite}, null, 1f);
            flasher.FlashingAlpha();
        }
    }
}
