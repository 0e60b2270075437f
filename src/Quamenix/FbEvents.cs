/*
 * Hooks two handlers to the static FBholder events in Start and removes them in OnDestroy. Both
 * handlers have empty bodies.
 */
using UnityEngine;
using UnityEngine.Events;


namespace Quamenix
{
    public class FbEvents : MonoBehaviour
    {

        private FBholder FB { get { return FBholder.Instance; } }

        // Start is called before the first frame update
        void Start()
        {
            FBholder.LoadTextEvent += SetPlayerName;
            FBholder.LogoutEvent += SetDefName;
        }

        private void OnDestroy()
        {
            // The events are static, so without this they would keep referencing the destroyed
            // component.
            FBholder.LoadTextEvent -= SetPlayerName;
            FBholder.LogoutEvent -= SetDefName;
        }

        public void SetPlayerName(bool a, string b, string c)
        {
        }

        public void SetDefName()
        {
        }
    }
}
