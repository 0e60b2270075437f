/*
 * Cycles the panel through msgs: Update slides this object toward EndPos[index], and on arrival
 * starts Move. Move waits msgDelay, advances index with wrap-around, swaps the sprite and jumps to
 * startPos[index], then after msgStay sets dw so the slide begins again.
 */
using UnityEngine;
using System.Collections;

namespace Jaltalor
{

	public class msgCharger : MonoBehaviour {


		public SpriteRenderer  msgPanel; 
		public Sprite[] msgs;
		public Transform[] EndPos;
		public Transform[] startPos;
		public float msgStay;
		public float MoveSpeed=1;
		public float msgDelay=1;
		int index;
		bool dw=false;

		IEnumerator Move(){
			while (true) {
				yield return new WaitForSeconds (msgDelay);

				// With 3 messages, index goes 0, 1, 2, 0, so EndPos and startPos need at least as
				// many entries as msgs.
				if(index+1 < msgs.Length)
				{
					index++;
				}
				else
				{
					index=0;
				}
				msgPanel.sprite = msgs[index];
				transform.position = startPos [index].position;
				yield return new WaitForSeconds (msgStay);

				dw=true;
				yield break;
			}

		}


		void OnEnable(){
			dw = true;
		}
		
		// Update is called once per frame
		void Update () {
			if (dw) {
				if (transform.position != EndPos [index].position) {
					transform.position = Vector3.MoveTowards (transform.position, EndPos [index].position, Time.deltaTime * MoveSpeed);


				} else {
					dw = false;
					StartCoroutine (Move ());
				}
			}
		}
	}
}
