/*
 * Forwards two parameterless calls to two separate C# events. Each invoke is skipped when the
 * event has no subscribers.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Quamenix
{
    public class OnAnimationEnd : MonoBehaviour
    {
        public delegate void EndAnimation();
        public event EndAnimation endAnimation;

        public delegate void EndAnimationT1();
        public event EndAnimationT1 endAnimationT1;

        public void OnEndAnimation()
        {
            endAnimation?.Invoke();
        }

        public void OnEndAnimation_Tier1()
        {
            endAnimationT1?.Invoke();
        }

    }
}
