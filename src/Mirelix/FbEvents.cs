/*
 * Subscribes two handlers to static FBholder events in Start and removes them in OnDestroy. Both
 * handlers have empty bodies, so the events have no visible effect here.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mirelix
{
    public class FbEvents : MonoBehaviour
    {
        private FBholder FB { get { return FBholder.Instance; } }

        void Start()
        {
            FBholder.LoadTextEvent += SetPlayerName;
            FBholder.LogoutEvent += SetDefName;
        }

        private void OnDestroy()
        {
            FBholder.LoadTextEvent -= SetPlayerName;
            FBholder.LogoutEvent -= SetDefName;
        }

        public void SetPlayerName(bool dir, string name, string id)
        {   
        }

        public void SetDefName()
        {
        }
    }
}
