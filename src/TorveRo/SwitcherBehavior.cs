/*
 * Toggles a switch control. Each click on this GameObject's Button fires the Animator trigger
 * "active" or "deactive" in turn and flips the stored state. The state starts false, so the first
 * click fires "active".
 */
using OPS.Obfuscator.Attribute;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class SwitcherBehavior : MonoBehaviour
    {
        [DoNotRename]
        [Header("References")]
        [SerializeField] private Transform switcherForeGround;

        private bool active;

        [DoNotRename]
        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => { onClick(); });
        }

        [DoNotRename]
        private void onClick()
        {
            if (active)
            {
                GetComponent<Animator>().SetTrigger("deactive");
            }
            else
            {
                GetComponent<Animator>().SetTrigger("active");
            }

            active = !active;
        }

        #region animator events

        /// <summary>
        /// These methods are public so that animation events can call them by name.
        /// </summary>
        [DoNotRename]
        public void afterActive()
        {
            
        }

        [DoNotRename]
        public void afterDeactive()
        {

        }

        #endregion

    }
}
