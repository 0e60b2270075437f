/*
 * Hooks SetPlayerName and SetDefName to FBholder's static load-text and logout events for this
 * object's lifetime, subscribing in Start and unsubscribing in OnDestroy.
 */
using UnityEngine;

namespace Jaltalor
{
	public class FbEvents : MonoBehaviour
	{
		private FBholder FB { get { return FBholder.Instance; } }

		void Start()
		{
			FBholder.LoadTextEvent += SetPlayerName;
			FBholder.LogoutEvent += SetDefName;

		}

		void OnDestroy()
		{
			FBholder.LoadTextEvent -= SetPlayerName;
			FBholder.LogoutEvent -= SetDefName;

		}

		public void SetPlayerName(bool prof, string PlayerName, string id)
		{ }

		public void SetDefName()
		{ }

	}
}
