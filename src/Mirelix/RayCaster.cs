/*
 * Finds the SlotSymbol under this object's x,y position with a 2D point overlap, or returns null.
 */
using UnityEngine;

namespace Mirelix{
public class RayCaster : MonoBehaviour {
		public int ID { get; set; }

		public SlotSymbol GetSymbol(){
			Vector2 aux = new Vector2 (this.transform.position.x, this.transform.position.y);
			Collider2D col = Physics2D.OverlapPoint (aux);
			if (col) {
				return col.GetComponent<SlotSymbol> ();
			}
			return null;
		}
}
}
