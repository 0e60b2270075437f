/*
 * Fires the "Open" trigger on the Animator found on the same object in Awake. It raises
 * OnOpenAnimationEnd through RaiseOnOpenAnimationEnd, which does nothing when nobody is
 * subscribed.
 */
using System;
using UnityEngine;

namespace TorveRo.UI.Dobra
{
    public class EmptyMonitor : MonoBehaviour
    {
        public event Action OnOpenAnimationEnd;

        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        public void StartOpenAnimation()
        {
            animator.SetTrigger("Open");
        }

        private void RaiseOnOpenAnimationEnd()
        {
            if (OnOpenAnimationEnd != null)
            {
                OnOpenAnimationEnd();
            }
        }
    }
}
