/*
 * Returns the SlotSymbol on whichever 2D collider lies under this object's x and y position (z is
 * ignored), or null if there is no collider or it has no SlotSymbol.
 */
using UnityEngine;

namespace SelnoTro
{
	public class RayCaster : MonoBehaviour
	{
		public int ID { get; set; }

		public int Spos;

		public SlotSymbol GetSymbol()
		{
			Collider2D collider2D = Physics2D.OverlapPoint(new Vector2(transform.position.x, transform.position.y));

			if (collider2D)
			{
				return collider2D.GetComponent<SlotSymbol>();
			}

			return null;
		}
	}
}
