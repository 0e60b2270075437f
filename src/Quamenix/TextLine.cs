using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quamenix
{
	/// <summary>
	/// One line of a Text as its visible characters (VChar, six stream vertices each), so
	/// EasyTextDeformer can space them out or lay them along a curve and emit them again.
	/// </summary>
	public class TextLine
	{
		private List<VChar> chars;

		public TextLine(int capacity)
		{
			chars = new List<VChar>(capacity);
		}

		public int CharsCount { get { return chars.Count; } }

		public void Add(VChar vChar)
		{
			chars.Add(vChar);
		}

		/// <summary>Bottom-left corner of the first character.</summary>
		public Vector3 VFBL { get { return chars[0].BL; } }

		/// <summary>Bottom-right corner of the last character (vertex 2 of the triangle stream).</summary>
		public Vector3 VLBR { get { return chars[chars.Count - 1].vertices[2].position; } }

		public Vector3 LineCenter { get { return (VFBL + VLBR) / 2; } }

		/// <summary>
		/// Adds spacing between neighbouring characters; the line keeps its left edge, centre or right
		/// edge as the alignment says.
		/// </summary>
		public void ModifySpacing(TextAnchor alignment, float spacing)
		{
			float shift = (chars.Count - 1) * spacing * AnchorFactor(alignment);
			for (int i = 0; i < chars.Count; i++)
			{
				chars[i].Move(new Vector3(i * spacing - shift, 0, 0));
			}
		}

		/// <summary>
		/// Puts each character on the curve at its distance from basePos along the line (plus
		/// anchor times the curve length), keeping its height above the base line along the curve's
		/// normal, and turns it with the curve when rotate is set.
		/// </summary>
		public void ModifyAlongCurve(CatmullRommCurve curve, Text text, Vector3 basePos, float anchor, bool rotate, int lineIndex)
		{
			float start = anchor * curve.Length;
			for (int i = 0; i < chars.Count; i++)
			{
				VChar c = chars[i];
				Vector3 bottom = (c.BL + c.vertices[2].position) / 2;
				Vector3 tangent;
				Vector3 point = curve.GetPoint(start + bottom.x - basePos.x, out tangent);
				Vector3 normal = new Vector3(-tangent.y, tangent.x, 0);
				Vector3 target = point + normal * (bottom.y - basePos.y);
				for (int v = 0; v < c.vertices.Length; v++)
				{
					Vector3 d = c.vertices[v].position - bottom;
					if (rotate)
					{
						d = new Vector3(d.x * tangent.x - d.y * tangent.y, d.x * tangent.y + d.y * tangent.x, d.z);
					}
					c.vertices[v].position = target + d;
				}
			}
		}

		public List<UIVertex> GetUIVertexList()
		{
			var list = new List<UIVertex>(chars.Count * 6);
			for (int i = 0; i < chars.Count; i++)
			{
				list.AddRange(chars[i].vertices);
			}
			return list;
		}

		private static float AnchorFactor(TextAnchor alignment)
		{
			switch (alignment)
			{
				case TextAnchor.UpperCenter:
				case TextAnchor.MiddleCenter:
				case TextAnchor.LowerCenter:
					return 0.5f;
				case TextAnchor.UpperRight:
				case TextAnchor.MiddleRight:
				case TextAnchor.LowerRight:
					return 1f;
				default:
					return 0f;
			}
		}
	}
}
