using System.Collections.Generic;
using UnityEngine;

namespace Jaltalor
{
    /// <summary>
    /// A curve given by its handles (local positions); a subclass fills distances (the length along
    /// the curve up to each handle) and draws itself.
    /// </summary>
    public class MCurve
    {
        public List<Vector3> handlesPositions;

        public float[] distances;

        public MCurve(List<Vector3> handles)
        {
            handlesPositions = handles;
        }

        public int HandlesCount { get { return handlesPositions == null ? 0 : handlesPositions.Count; } }

        public virtual void Display(Transform trans)
        {
        }
    }
}
