/*
 * Deforms the mesh of a UI Text so that glyphs get extra letter spacing and can be laid along a
 * Catmull-Rom curve defined by editable handle points. ModifyMesh reads the vertex stream, and
 * DeformText splits it into per-line character quads using the text generator's line starts.
 * TextLine then applies spacing and curve placement, and the vertices are written back. Handles
 * are seeded once from the first line's corners and then edited with AddPoint and RemovePoint.
 * Setting Spacing or calling OnChangeSpline marks the vertices dirty so the effect runs again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quamenix
{
	[DisallowMultipleComponent]
	public class EasyTextDeformer : BaseMeshEffect
	{
		[SerializeField]
		private bool rotateSymbols;
		/// <summary>
		/// A serialized flag that makes sure the initial handles are generated only once;
		/// SetInitial clears it to reseed them.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private bool curveCreated;
		public bool useCurve = true;

		[SerializeField]
		protected float m_Spacing;

		[SerializeField]
		private bool adjustSpacing = true;

		private float resolut = 0.1f;

		private List<TextLine> lines;

		private Text text;

		private List<UIVertex> vList;

		private Vector3 basePos;

		/// <summary>
		/// Control points for the curve. CreateInitialCircle creates them, and AddPoint and
		/// RemovePoint edit them by index.
		/// </summary>
		public List<Vector3> handlesPositions;

		private List<CatmullRommCurve> curves;

		public float Spacing
		{
			get
			{
				return m_Spacing;
			}
			set
			{
				m_Spacing = value;
				OnChangeSpline();
			}
		}

		public int HandlesCount
		{
			get
			{
				if (handlesPositions == null)
					return 0;
				else
					return handlesPositions.Count;
			}
		}

        /// <summary>
        /// Nothing here sets this; it only gates gizmo drawing.
        /// </summary>
        public bool Selected { get; set; }

		public void OnChangeSpline()
		{
			if (text)
				text.SetVerticesDirty();
		}

		public override void ModifyMesh(VertexHelper a)
		{
			text = GetComponent<Text>();
			if (!text) return;
			vList = new List<UIVertex>();
			a.GetUIVertexStream(vList);
			// The vertices are read before this check, but when the effect is disabled it returns
			// before Clear, so the text renders undeformed.
			if (!enabled) return;
			DeformText(vList);
			a.Clear();
			a.AddUIVertexTriangleStream(vList);
		}
		public void OnDrawGizmos()
		{
            if (!Selected || !enabled) return;
			if (HandlesCount < 2 || !useCurve) return;
			Gizmos.color = Color.white;
			curves.ForEach(DisplayCurve);
		}

		private void DeformText(List<UIVertex> verts)
		{
			// Fewer than six vertices means there is not even one glyph quad.
			if (verts.Count < 6) return;
			bool doSpacing = adjustSpacing && Spacing != 0;
			if (!useCurve && !doSpacing) return;
			string strText = text.text;
			var originalLines = text.cachedTextGenerator.lines;
			lines = new List<TextLine>(originalLines.Count);
			TextLine line;
			VChar vChar;
			int startIndex = 0; // start char index of a text line
			int endStr = 0; // end char index of a text line
			int dexVchar = 0; // position of Vchar in list
			for (int i = 0; i < originalLines.Count; i++)
			{
				startIndex = originalLines[i].startCharIdx;
				// A line ends where the next one starts, and the last line ends at the text
				// length. For example, line starts 0 and 5 in an 8-character string give ranges
				// 0–4 and 5–7.
				endStr = (i < originalLines.Count - 1) ? originalLines[i + 1].startCharIdx : strText.Length;
				line = new TextLine(endStr - startIndex);
				for (int r = startIndex; r < endStr; r++)
				{
					// Each character takes six vertices (two triangles) in the stream, so
					// character 3 starts at vertex 18.
					dexVchar = r * 6;
					if (dexVchar < verts.Count)
					{
						vChar = new VChar(verts[dexVchar], verts[dexVchar + 1], verts[dexVchar + 2], verts[dexVchar + 3], verts[dexVchar + 4], verts[dexVchar + 5], strText[r]);
						// Quads whose first and fourth vertices coincide are collapsed and are
						// dropped.
						if (!vChar.IsZero())
						{
							line.Add(vChar);
						}
					}
				}
				// Lines with no visible characters are left out, so the line index passed to
				// ModifyAlongCurve counts only non-empty lines.
				if (line.CharsCount > 0) lines.Add(line);
			}
			// empty source list
			verts.Clear();

			if (doSpacing)
			{
				for (int i = 0; i < lines.Count; i++)
				{
					lines[i].ModifySpacing(text.alignment, Spacing);
				}
			}

			if (useCurve)
			{
				// create Mesh modifier, move chars along curve
				CreateInitialCircle();
				curves = new List<CatmullRommCurve>(lines.Count);
				// A single curve is built from all the handles, and every line is placed along
				// curves[0].
				curves.Add(new CatmullRommCurve(handlesPositions, 0.05f));
				float textAncor = 0;
				if (lines.Count > 0)
				{
					// Only the horizontal part of the alignment matters. Left uses the first
					// line's VFBL with anchor 0, Center uses LineCenter with 0.5, and Right uses
					// VLBR with 1.
					switch (text.alignment)
					{
						case TextAnchor.LowerLeft:
							basePos = lines[0].VFBL;
							break;
						case TextAnchor.LowerCenter:
							basePos = lines[0].LineCenter;
							textAncor = 0.5f;
							break;
						case TextAnchor.LowerRight:
							basePos = lines[0].VLBR;
							textAncor = 1;
							break;
						case TextAnchor.MiddleLeft:
							basePos = lines[0].VFBL;
							break;
						case TextAnchor.MiddleCenter:
							basePos = lines[0].LineCenter;
							textAncor = 0.5f;
							break;
						case TextAnchor.MiddleRight:
							basePos = lines[0].VLBR;
							textAncor = 1;
							break;
						case TextAnchor.UpperLeft:
							basePos = lines[0].VFBL;
							break;
						case TextAnchor.UpperCenter:
							basePos = lines[0].LineCenter;
							textAncor = 0.5f;
							break;
						case TextAnchor.UpperRight:
							basePos = lines[0].VLBR;
							textAncor = 1;
							break;
					}
					for (int i = 0; i < lines.Count; i++)
					{
						// Every line is positioned relative to the first line's base position, and
						// i tells TextLine which line it is.
						lines[i].ModifyAlongCurve(curves[0], text, basePos, textAncor, rotateSymbols, i);
					}
				}
			}

			// gather result
			for (int i = 0; i < lines.Count; i++)
			{
				verts.AddRange(lines[i].GetUIVertexList());
			}
		}

		private void CreateInitialCircle()
		{
			if (curveCreated) return;
			Debug.Log("create initial curve");
			if (!text) text = GetComponent<Text>();
			if (!text) return;
			// Without lines from a DeformText pass, no handles are made and curveCreated stays
			// false, so creation is tried again on the next pass.
			if (lines == null || lines.Count == 0) return;

			var vBL = lines[0].VFBL;
			var vRB = lines[0].VLBR;
			// Handles are placed at thirds of the first line's span. For example, corners (0,0,0)
			// and (90,0,0) give (30,0,0) and (60,0,0), which makes a straight four-point curve.
			var p0 = vBL + (vRB - vBL) / 3;
			var p1 = vBL + (vRB - vBL) / 3 * 2;
			var pArr = new Vector3[] { vBL, p0, p1, vRB };
			handlesPositions = new List<Vector3>(pArr);
			curveCreated = true;
		}
		public void RemovePoint(int i)
		{
			Debug.Log("Remove point: " + i);
			// This does not mark the vertices dirty; OnChangeSpline does that.
			handlesPositions.RemoveAt(i);
		}
		public void AddPoint(int i)
		{
			Debug.Log("Add point: " + i);
			// Inserts the midpoint between handles i and i+1. For example, (0,0,0) and (10,4,0)
			// give (5,2,0) at index i+1, so i must be less than Count-1.
			Vector3 A = handlesPositions[i];
			Vector3 B = handlesPositions[i + 1];
			Vector3 c12 = (B + A) / 2;
			handlesPositions.Insert(i + 1, c12);
		}

		public void SetInitial()
		{
			curveCreated = false;
			// Rebuilds the handles from the lines of the latest pass.
			CreateInitialCircle();
		}

		private void DisplayCurve(CatmullRommCurve c)
		{
			if (c != null)
				c.DisplayCatmullRomSplineEL(transform, true, false);
		}

	}
}
