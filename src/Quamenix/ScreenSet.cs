using UnityEngine;
using UnityEngine.Events;

namespace Quamenix
{
    public class ScreenSet : MonoBehaviour
    {
        
        // Start is called before the first frame update
        void Start()
        {
            // Keeps running when unfocused and stops the screen from sleeping.
            Application.runInBackground = true;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Requests an 800 by 600 resolution.
            ScreenHelper.Apply(800, 600, true);
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
