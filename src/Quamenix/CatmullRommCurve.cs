using System.Collections.Generic;
using UnityEngine;

namespace Quamenix
{
	/// <summary>
	/// Catmull-Rom spline through the handles, sampled every resolution (curve parameter per
	/// segment) into CMPos points with their distance along the curve. Past either end the curve
	/// goes on straight along its end tangent (EndTangente).
	/// </summary>
	public class CatmullRommCurve
	{
		private List<CMPos> points = new List<CMPos>();
		private EndTangente startTangent;
		private EndTangente endTangent;

		public CatmullRommCurve(List<Vector3> handles, float resolution)
		{
			int n = handles.Count;
			float dist = 0;
			Vector3 prev = n > 0 ? handles[0] : Vector3.zero;
			for (int i = 0; i < n - 1; i++)
			{
				// The ends are mirrored, so the curve starts and ends heading at the next handle.
				Vector3 p0 = i > 0 ? handles[i - 1] : 2 * handles[0] - handles[1];
				Vector3 p1 = handles[i];
				Vector3 p2 = handles[i + 1];
				Vector3 p3 = i + 2 < n ? handles[i + 2] : 2 * handles[n - 1] - handles[n - 2];
				for (float t = i == 0 ? 0 : resolution; t < 1 + resolution / 2; t += resolution)
				{
					float tt = Mathf.Min(t, 1);
					Vector3 p = 0.5f * (2 * p1 + (p2 - p0) * tt + (2 * p0 - 5 * p1 + 4 * p2 - p3) * tt * tt + (3 * p1 - p0 - 3 * p2 + p3) * tt * tt * tt);
					Vector3 der = 0.5f * ((p2 - p0) + 2 * (2 * p0 - 5 * p1 + 4 * p2 - p3) * tt + 3 * (3 * p1 - p0 - 3 * p2 + p3) * tt * tt);
					dist += (p - prev).magnitude;
					if (points.Count > 0) points[points.Count - 1].SetDirToNextPos(p);
					points.Add(new CMPos(dist, p, Vector3.zero, der));
					prev = p;
				}
			}
			if (n < 2) points.Add(new CMPos(0, prev));
			startTangent = new EndTangente(points[0].PosL, Direction(0));
			endTangent = new EndTangente(points[points.Count - 1].PosL, Direction(Mathf.Max(0, points.Count - 2)));
		}

		public float Length { get { return points[points.Count - 1].Dist; } }

		/// <summary>The point at distance d along the curve and the unit tangent there.</summary>
		public Vector3 GetPoint(float d, out Vector3 tangent)
		{
			if (d <= 0)
			{
				tangent = startTangent.Dir;
				return startTangent.StartPosL + tangent * d;
			}
			if (d >= Length)
			{
				tangent = endTangent.Dir;
				return endTangent.StartPosL + tangent * (d - Length);
			}
			int i = 1;
			while (points[i].Dist < d) i++;
			CMPos a = points[i - 1];
			tangent = Direction(i - 1);
			return a.PosL + tangent * (d - a.Dist);
		}

		/// <summary>Draws the sampled curve (and the sample tangents) as gizmo lines in the space of t.</summary>
		public void DisplayCatmullRomSplineEL(Transform t, bool showLine, bool showTangents)
		{
			for (int i = 0; i < points.Count - 1; i++)
			{
				if (showLine)
					Gizmos.DrawLine(t.TransformPoint(points[i].PosL), t.TransformPoint(points[i + 1].PosL));
				if (showTangents)
					Gizmos.DrawLine(t.TransformPoint(points[i].PosL), t.TransformPoint(points[i].PosL + points[i].FirstDer.normalized * 10));
			}
		}

		private Vector3 Direction(int i)
		{
			Vector3 d = points[i].DirToNext;
			// A zero-length step (handles on one spot) falls back to the first derivative.
			return d.sqrMagnitude > 0 ? d.normalized : (points[i].FirstDer.sqrMagnitude > 0 ? points[i].FirstDer.normalized : Vector3.right);
		}
	}
}
