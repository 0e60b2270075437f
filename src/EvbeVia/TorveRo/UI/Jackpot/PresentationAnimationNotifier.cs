/*
 * Adds a curtain-close signal to the animation end notifier; RaiseCurtainClose forwards it to any
 * OnCurtainClose subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.Jackpot
{
    public class PresentationAnimationNotifier : AnimationEndNotifier
    {
        public event Action OnCurtainClose;

        [Beebyte.Obfuscator.SkipRenameAttribute]
        void RaiseCurtainClose()
        {
            OnCurtainClose?.Invoke();
        }
    }
}
