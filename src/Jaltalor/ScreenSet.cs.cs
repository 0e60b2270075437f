using UnityEngine;

namespace Jaltalor
{
	public class ScreenSet:MonoBehaviour {
		void Start () {
			// Keeps the display from dimming or sleeping while the game runs.
			Screen.sleepTimeout=SleepTimeout.NeverSleep;
			ScreenHelper.Apply(800,600,true);
		}
		
		// Update is called once per frame
		void Update () {

		}
	}
}
