/*
 * Turns each call to RaiseAnimationEnd into the OnAnimationEnd event; with no subscribers nothing
 * happens.
 */
using UnityEngine;
using OPS.Obfuscator.Attribute;

namespace TorveRo
{
	[DoNotRename]
	public class AnimationEndNotifier : MonoBehaviour
	{
		[DoNotRename]
		public event System.Action OnAnimationEnd;

		[DoNotRename]
		private void RaiseAnimationEnd()
		{
			if (OnAnimationEnd != null)
				OnAnimationEnd();
		}
	}
}
