/*
 * Finds the SlotSymbol under this object by asking 2D physics which collider covers its x and y
 * position; z is ignored.
 */
using UnityEngine;

namespace Quamenix
{
    public class RayCaster: MonoBehaviour
    {
        private int id;
        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public SlotSymbol GetSymbol()
        {
            var c = Physics2D.OverlapPoint(new Vector2(transform.position.x, transform.position.y));
            if (c)
            {
                return c.GetComponent<SlotSymbol>();
            }

            // This is reached when no collider covers the point.
            return null;
        }
    }
}
