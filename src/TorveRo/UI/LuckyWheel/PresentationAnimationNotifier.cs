/*
 * Exposes three events for stages of the wheel presentation; each Raise method invokes its event
 * only when a handler is attached, so calling it with no subscribers does nothing.
 */
using System;

namespace TorveRo.UI.LuckyWheel
{
    public class PresentationAnimationNotifier : AnimationEndNotifier
    {
        public event Action OnSplitLuckyWheelEnd;
        public event Action OnMoveWheelStart;
        public event Action OnMoveWheelEnd;

        public void RaiseSplitLuckyWheelEnd()
        {
            if (OnSplitLuckyWheelEnd != null)
            {
                OnSplitLuckyWheelEnd();
            }
        }

        public void RaiseMoveWheelStart()
        {
            if (OnMoveWheelStart != null)
            {
                OnMoveWheelStart();
            }
        }

        public void RaiseMoveWheelEnd()
        {
            if (OnMoveWheelEnd != null)
            {
                OnMoveWheelEnd();
            }
        }
    }
}
