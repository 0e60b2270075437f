/*
 * Fires onLongPress once the pointer has stayed down on this object for holdTime seconds. Pressing
 * schedules OnLongPress by name, and releasing or leaving the object cancels it before it runs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TorveRo
{
    public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        [SerializeField][Tooltip("How long must pointer be down on this object to trigger a long press")]
        private float holdTime = 1f;

        public UnityEvent onLongPress = new UnityEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            // The string must match the OnLongPress method name; renaming one without the other
            // silently stops the event.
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

        void OnLongPress()
        {
            onLongPress.Invoke();
        }
    }
}
