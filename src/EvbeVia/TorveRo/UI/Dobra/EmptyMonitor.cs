/*
 * Wraps an Animator on the same object: StartOpenAnimation fires its "Open" trigger, and
 * RaiseOnOpenAnimationEnd raises OnOpenAnimationEnd, doing nothing without subscribers.
 */
using System;
using UnityEngine;

namespace EvbeVia.TorveRo.UI.Dobra
{
    public class EmptyMonitor : MonoBehaviour
    {
        public event Action OnOpenAnimationEnd;

        Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        public void StartOpenAnimation()
        {
            animator.SetTrigger("Open");
        }
        [Beebyte.Obfuscator.SkipRenameAttribute]
        void RaiseOnOpenAnimationEnd()
        {
            OnOpenAnimationEnd?.Invoke();
        }
    }
}
