/*
 * On enable, spawns a copy of the template object at the transform for each slot's line and row,
 * with a sound for each. It then disables itself half a second later.
 */
using UnityEngine;
using TorveRo.Gameplay;

public class ThrowPumpkins : State {

	public GameObject originalFig;
	public Transform[] row1,row2,row3;

	protected override void OnEnable () {
		// Line values other than 0, 1 or 2 spawn nothing.
		foreach(SlotIndex sli in references.controller.Aboboras){
			if(sli.Line == 0){
				joga (row1 [sli.Row]);
			}
			if(sli.Line == 1){
				joga (row2 [sli.Row]);
			}
			if(sli.Line == 2){
				joga (row3 [sli.Row]);
			}
		}
		Invoke ("finish", 0.5f);
	}

	void finish(){
		enabled = false;
	}

	void joga(Transform t){
		Debug.Log ("sas");
		GameObject g = Instantiate(originalFig, originalFig.transform.parent) as GameObject;
		g.transform.position = t.position;
		g.SetActive (true);
		references.soundPlayer.PlayOneShot ("joga-abobora", null);
	}

	protected override void OnDisable () {
	}
}
