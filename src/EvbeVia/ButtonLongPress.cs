/*
 * Fires onLongPress once the pointer has stayed down on this object for holdTime seconds; lifting
 * the pointer or leaving the object first cancels the pending call.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace EvbeVia
{
    public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        [SerializeField, Tooltip("How long must pointer be down on this object to trigger a long press")]
        private float holdTime = 1f;

        public UnityEvent onLongPress = new UnityEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            // Invoke finds the method by its name string, so renaming OnLongPress stops the timer
            // from firing and gives no compile error.
            Invoke("OnLongPress", holdTime);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            CancelInvoke("OnLongPress");
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            CancelInvoke("OnLongPress");
        }

        private void OnLongPress()
        {
            onLongPress.Invoke();
        }
    }
}
