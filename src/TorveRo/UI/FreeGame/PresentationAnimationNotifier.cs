/*
 * Extends the animation end notifier with two extra events, OnChangeBackground and OnStartReveal.
 * Each is raised by its own public method, which skips the call when nobody is subscribed.
 */
using System;
using UnityEngine;

namespace TorveRo.UI.FreeGame
{
    public class PresentationAnimationNotifier : AnimationEndNotifier
    {
        public event Action OnChangeBackground;
        public event Action OnStartReveal;

        public void RaiseChangeBackground()
        {
            if (OnChangeBackground != null)
            {
                OnChangeBackground();
            }
        }

        public void RaiseStartReveal()
        {
            if (OnStartReveal != null)
            {
                OnStartReveal();
            }
        }
    }
}
