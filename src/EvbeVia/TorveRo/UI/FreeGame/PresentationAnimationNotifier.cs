/*
 * Extends the animation end notifier with two more signals, a background change and a reveal
 * start, each raised by its own public method and ignored when nobody subscribes.
 */
using System;
using UnityEngine;

namespace EvbeVia.TorveRo.UI.FreeGame
{
    public class PresentationAnimationNotifier : AnimationEndNotifier
    {
        public event Action OnChangeBackground;
        public event Action OnStartReveal;

        [Beebyte.Obfuscator.SkipRenameAttribute]
        public void RaiseChangeBackground()
        {
            OnChangeBackground?.Invoke();
        }

        [Beebyte.Obfuscator.SkipRenameAttribute]
        public void RaiseStartReveal()
        {
            OnStartReveal?.Invoke();
        }
    }
}
