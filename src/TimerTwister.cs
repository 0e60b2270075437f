/*
 * Counts down once per second from 4 to 0 by swapping sprites and beeping at each step. It then
 * raises EndTimer, sets timerEnd and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerTwister : MonoBehaviour {

	public delegate void EndTimerCount();
	public event EndTimerCount EndTimer;

	public Image iTimer;
	int count = 4;
	public Sprite[] tNum;
	[System.NonSerialized]
	public bool timerEnd;

	public void StartImer(){
		timerEnd = false;
		count = 4;
		iTimer.sprite = tNum [count];
		gameObject.SetActive (true);
		Invoke ("cntDown", 1);
	}

	void cntDown(){
		count -= 1;
		// tNum needs at least five sprites, indices 0 to 4; reaching count -1 ends the countdown.
		if (count > -1) {
						iTimer.sprite = tNum [count];
						Invoke ("cntDown", 1);
						if (count < 5) {
								soundsListRol.instance.playBeep ();
						}
				} else {
						if (EndTimer != null) {
								EndTimer ();
						}
						CancelInvoke ();
						timerEnd = true;
						gameObject.SetActive (false);
				}				
	}
}
