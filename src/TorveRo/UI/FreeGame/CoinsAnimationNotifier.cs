/*
 * Adds an OnHideBackground event to the animation end notifier, raised by RaiseHideBackground only
 * when it has subscribers.
 */
using System;
using UnityEngine;

namespace TorveRo.UI.FreeGame
{
    public class CoinsAnimationNotifier : AnimationEndNotifier
    {
        public event Action OnHideBackground;

        public void RaiseHideBackground()
        {
            if (OnHideBackground != null)
            {
                OnHideBackground();
            }
        }
    }
}
