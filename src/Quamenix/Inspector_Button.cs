/*
 * Holds a serialized click event and raises it from FirstButton_Click. ExecuteInEditMode makes the
 * component run in the editor as well as at runtime.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Quamenix
{
    [ExecuteInEditMode]
    public class Inspector_Button : MonoBehaviour
    {
        [SerializeField]
        public Button.ButtonClickedEvent clickFirstEvent;
        public void FirstButton_Click()
        {
            if (clickFirstEvent != null)
            {
                clickFirstEvent.Invoke();
            }
        }
    }
}
