/*
 * Regroups a UI Text's vertex stream into per-line character quads, optionally changes letter
 * spacing, and bends the lines along a curve built from editable handle positions. ModifyMesh
 * reads the stream, ModifyVertices rebuilds it from TextLine objects, and the result replaces the
 * helper's triangles. Handles are seeded once from the first line's end points, guarded by the
 * serialized curveCreated flag, and can be edited through AddPoint and RemovePoint. The Spacing
 * setter calls OnChangeSpline so Unity reruns the effect, and gizmos draw the curve while Selected
 * is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using Quamenix;

namespace Jaltalor
{
    [DisallowMultipleComponent()]
    public class EasyTextDeformer : BaseMeshEffect
    {
        /// <summary>
        /// Passed to ModifyAlongCurve for every line when the curve is applied.
        /// </summary>
        [SerializeField]
        bool rotateSymbols;

        /// <summary>
        /// Once true, existing handles are kept across rebuilds and reloads; SetInitial clears it
        /// to reseed them.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        bool curveCreated;

        [SerializeField]
        protected float m_Spacing;

        List<TextLine> lines;
        Text text;
        public bool useCurve = true;

        [SerializeField]
        bool adjustSpacing = true;
        float resolut = 0.1f;
        List<UIVertex> vList;

        Vector3 basePos;
        public List<Vector3> handlesPositions;
        /// <summary>
        /// Rebuilt on every curved ModifyVertices pass with a single curve at index 0; OnDrawGizmos
        /// draws whatever list the last pass left.
        /// </summary>
        List<CatmullRommCurve> curves;

        public float Spacing
        {
            get
            {
                return m_Spacing;
            }

            set
            {
                // Storing alone would not change the mesh; marking it dirty makes ModifyMesh run
                // again with the new spacing.
                m_Spacing = value;
                OnChangeSpline();
            }
        }

        public int HandlesCount
        {
            get
            {
                if (handlesPositions==null)
                {
                    return 0;
                }
                else
                {
                    return handlesPositions.Count;
                }
            }
        }
        public bool Selected { get; set; }

        

        /// <summary>
        /// Does nothing until ModifyMesh has cached the Text component in text.
        /// </summary>
        public void OnChangeSpline()
        {
            if (text)
                text.SetVerticesDirty();
        }


        public override void ModifyMesh(VertexHelper vh)
        {
            // Looked up on each call because the cached text field may be missing before the first
            // mesh pass.
            text = GetComponent<Text>();
            if (!text)
                return;
            vList = new List<UIVertex>();
            vh.GetUIVertexStream(vList);
            // The stream is read before this check, but returning leaves the helper's mesh
            // unchanged.
            if (!enabled)
            {
                return;
            }
            ModifyVertices(vList);
            // The list keeps six vertices per character quad, two triangles each, so it is
            // re-added as a triangle stream.
            vh.Clear();
            vh.AddUIVertexTriangleStream(vList);
        }


        public void OnDrawGizmos()
        {
            if (Selected == false || enabled == false)
            {
                return;
            }
            // curves stays null until ModifyVertices has run with useCurve set, so drawing depends
            // on handles having been created.
            if (HandlesCount < 2 || useCurve == false)
            {
                return;
            }
            Gizmos.color = Color.white;

            curves.ForEach(curve => DisplayCurves(curve));
        }

        
        void ModifyVertices(List<UIVertex> vList)
        {
            // Fewer than six vertices means not even one complete character quad.
            if (vList.Count < 6)
            {
                return;
            }

            bool needChangeSpacing = adjustSpacing && Spacing != 0;
            if (!useCurve && needChangeSpacing == false)
                return;
            string text = this.text.text;
            IList<UILineInfo> linesIL = this.text.cachedTextGenerator.lines;
            lines = new List<TextLine>(linesIL.Count);
            TextLine textLine;
            VChar vChar;
            int startCharIdx = 0;
            int nextCharIdx = 0;
            int vIndex = 0;
            for (int i = 0; i < linesIL.Count; i++)
            {
                startCharIdx = linesIL[i].startCharIdx;
                nextCharIdx = i < linesIL.Count - 1 ? linesIL[i + 1].startCharIdx : text.Length;
                textLine = new TextLine(nextCharIdx - startCharIdx);
                for (int charIndex = startCharIdx; charIndex < nextCharIdx; charIndex++)
                {
                    // Character charIndex owns vertices charIndex*6 to charIndex*6+5, so character
                    // 3 uses 18..23; characters past the stream's end get no quad.
                    vIndex = charIndex * 6;
                    if (vIndex < vList.Count)
                    {
                        vChar = new VChar(vList[vIndex], vList[vIndex + 1], vList[vIndex + 2], vList[vIndex + 3], vList[vIndex + 4], vList[vIndex + 5], text[charIndex]);
                        // Quads reported as zero are dropped, and lines left empty are skipped, so
                        // lines indices can differ from the generator's.
                        if (vChar.IsZero() == false)
                        {
                            textLine.Add(vChar);
                        }
                    }
                }
                if (textLine.CharsCount > 0)
                {
                    lines.Add(textLine);
                }
            }
            // Cleared here and refilled at the end from lines, so the output holds only the kept
            // quads.
            vList.Clear();
            if (needChangeSpacing)
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    lines[i].ModifySpacing(this.text.alignment, Spacing);
                }
            }

            if (useCurve == true)
            {
                CerateInitialCurvesIfNeeded();

                curves = new List<CatmullRommCurve>(lines.Count);

                curves.Add(new CatmullRommCurve(handlesPositions,0.05f));

                float distance = 0;

                if (lines.Count > 0)
                {
                    // Only the horizontal part of the alignment matters: left uses VFBL with 0,
                    // center LineCenter with .5, right VLBR with 1. Any other value keeps the
                    // previous basePos and a distance of 0.
                    switch (this.text.alignment)
                    {
                        case TextAnchor.LowerLeft:
                            basePos = lines[0].VFBL;
                            distance = 0f;
                            break;
                        case TextAnchor.LowerCenter:
                            basePos = lines[0].LineCenter;
                            distance = .5f;
                            break;
                        case TextAnchor.LowerRight:
                            basePos = lines[0].VLBR;
                            distance = 1f;
                            break;
                        case TextAnchor.MiddleLeft:
                            basePos = lines[0].VFBL;
                            distance = 0f;
                            break;
                        case TextAnchor.MiddleCenter:
                            basePos = lines[0].LineCenter;
                            distance = .5f;
                            break;
                        case TextAnchor.MiddleRight:
                            basePos = lines[0].VLBR;
                            distance = 1f;
                            break;
                        case TextAnchor.UpperLeft:
                            basePos = lines[0].VFBL;
                            distance = 0f;
                            break;
                        case TextAnchor.UpperCenter:
                            basePos = lines[0].LineCenter;
                            distance = .5f; 
                            break;
                        case TextAnchor.UpperRight:
                            basePos = lines[0].VLBR;
                            distance = 1f;
                            break;
                        default:
                            break;
                    }

                    for (int i = 0; i < lines.Count; i++)
                    {
                        // Every line shares the one curve and the first line's anchor; the index i
                        // is passed along.
                        lines[i].ModifyAlongCurve(curves[0], this.text, basePos, distance, rotateSymbols, i);
                    }
                }
            }
            //Create new vList from the text lines
            for (int i = 0; i < lines.Count; i++)
            {
                vList.AddRange(lines[i].GetUIVertexList());
            }
        }


        /// <summary>
        /// Reads lines, so it only works after ModifyVertices has built them; when text or lines
        /// are missing it returns without setting curveCreated, so the next pass tries again.
        /// </summary>
        void CerateInitialCurvesIfNeeded()
        {
            if (curveCreated)
            {
                return;
            }
            Debug.Log("create initial curve");
            if (text == false)
            {
                text = this.GetComponent<Text>();
            }
            if (text == false)
            {
                return;
            }
            if (lines == null || lines.Count == 0)
            {
                return;
            }

            Vector3 LeftFloorBasement = lines[0].VFBL;
            Vector3 RightBasementLower = lines[0].VLBR;

            // Four handles split the segment from VFBL to VLBR into thirds, so a line from (0,0,0)
            // to (90,0,0) gives handles at 0, 30, 60 and 90 on x.
            Vector3 point1 = LeftFloorBasement + (RightBasementLower - LeftFloorBasement) / 3;
            Vector3 point2 = LeftFloorBasement + (RightBasementLower - LeftFloorBasement) / 3 * 2;
            Vector3[] handles = new Vector3[] { LeftFloorBasement, point1, point2, RightBasementLower };

            handlesPositions = new List<Vector3>(handles);


            curveCreated = true;
        }

        /// <summary>
        /// index must lie within handlesPositions; the mesh is not marked dirty here.
        /// </summary>
        public void RemovePoint(int index)
        {
            Debug.Log("Remove point: " + index);

            handlesPositions.RemoveAt(index);
        }
        public void AddPoint(int index)
        {
            Debug.Log("Add point: " + index);

            // Reads index+1, so index must be below the handle count minus one; handles (0,0,0)
            // and (10,0,0) with index 0 get (5,0,0) inserted between them.
            Vector3 p = handlesPositions[index];
            Vector3 pn = handlesPositions[index + 1];
            Vector3 middle = (pn + p) / 2;
            handlesPositions.Insert(index + 1, middle);
        }

        /// <summary>
        /// Discards edited handles and reseeds from the current first line, so the reseed only
        /// happens once lines holds at least one line.
        /// </summary>
        public void SetInitial()
        {
            curveCreated = false;
            CerateInitialCurvesIfNeeded();
        }


        void DisplayCurves(CatmullRommCurve curve)
        {
            if (null != curve)
            {
                // The component's transform is passed so local-space handles are drawn in world
                // space.
                curve.DisplayCatmullRomSplineEL(transform, true, false);
            }
        }
    }
}
