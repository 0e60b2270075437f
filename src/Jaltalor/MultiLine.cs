/*
 * Treats the handle list as straight segments: the constructor precomputes cumulative distances
 * and Display draws gizmo lines between consecutive handles in world space.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jaltalor
{
    using UnityEngine;
    using System.Collections.Generic;

    public class MultiLine : MCurve
    {
        public MultiLine(List<Vector3> handles) : base(handles)
        {
            rebuildDistances();
        }

        public override void Display(Transform trans)
        {
            if (HandlesCount < 2) return;
            for (int i = 0; i < HandlesCount - 1; i++)
            {
                Gizmos.DrawLine(trans.TransformPoint(handlesPositions[i]), trans.TransformPoint(handlesPositions[i + 1]));
            }
        }

        /// <summary>
        /// distances[i] is the path length from handle 0 to handle i; handles (0,0,0), (3,4,0),
        /// (3,4,12) give 0, 5, 17. The modulo wraps only on the last step, whose added length is
        /// never stored.
        /// </summary>
        void rebuildDistances()
        {
            int len = HandlesCount;
            distances = new float[len];

            float distance = 0;
            for (int i = 0; i < len; i++)
            {
                Vector3 cur = handlesPositions[i % len];
                Vector3 next = handlesPositions[(i + 1) % len];
                distances[i] = distance;
                distance += (cur - next).magnitude;
            }
        }
    }

}
