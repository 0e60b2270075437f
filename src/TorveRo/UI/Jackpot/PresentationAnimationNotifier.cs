/*
 * Adds an OnCurtainClose event to the animation end notifier, raised from the private
 * RaiseCurtainClose when there are subscribers.
 */
using System;
using UnityEngine;

namespace TorveRo.UI.Jackpot
{
    public class PresentationAnimationNotifier : AnimationEndNotifier
    {
        public event Action OnCurtainClose;

        private void RaiseCurtainClose()
        {
            if (OnCurtainClose != null)
            {
                OnCurtainClose(); 
            }
        }
    }
}
