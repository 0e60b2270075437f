/*
 * Turns two public parameterless methods into C# events: OnEndAnimation raises endAnimation and
 * OnEndAnimation_Tier1 raises endAnimationT1, and each does nothing when no handler is attached.
 */
using UnityEngine;

namespace Jaltalor
{
	public class OnAnimationEnd : MonoBehaviour
	{
		public delegate void EndAnimation();

		public delegate void EndAnimationT1();

		public event EndAnimation endAnimation;

		public event EndAnimationT1 endAnimationT1;

		public void OnEndAnimation()
		{
			if (endAnimation != null)
			{
				endAnimation();
			}
		}

		public void OnEndAnimation_Tier1()
		{
			if (endAnimationT1 != null)
			{
				endAnimationT1();
			}
		}
	}
}
