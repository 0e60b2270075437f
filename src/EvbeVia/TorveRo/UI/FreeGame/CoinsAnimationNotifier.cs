/*
 * Adds a hide-background signal to the animation end notifier; RaiseHideBackground forwards it to
 * any OnHideBackground subscribers.
 */
using System;
using UnityEngine;

namespace EvbeVia.TorveRo.UI.FreeGame
{
    public class CoinsAnimationNotifier : AnimationEndNotifier
    {
        public event Action OnHideBackground;
        [Beebyte.Obfuscator.SkipRenameAttribute]
        public void RaiseHideBackground()
        {
            OnHideBackground?.Invoke();
        }
    }
}
