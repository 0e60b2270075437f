/*
 * Data types for the text deformer. CMPos stores a sampled curve point with its distance,
 * position, direction to the next sample and first derivative. EndTangente holds a start point and
 * a direction. VChar wraps one glyph's six UI vertices and its character and offers position
 * queries and rigid moves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Quamenix
{
	[Serializable]
	public class CMPos
	{
		[SerializeField]
		private float dist;
		[SerializeField]
		private Vector3 posL;
		[SerializeField]
		private Vector3 dirToNext;
		[SerializeField]
		private Vector3 firstDer;

		public CMPos(float _d, Vector3 _p)
		{
			dist = _d;
			posL = _p;
		}
		public CMPos(float _d, Vector3 _p, Vector3 _v)
		{
			dist = _d;
			posL = _p;
			dirToNext = _v;
		}
		public CMPos(float _d, Vector3 _p, Vector3 _v, Vector3 _t)
		{
			dist = _d;
			posL = _p;
			dirToNext = _v;
			firstDer = _t;
		}
		/// <summary>
		/// Copies distance, position and direction only; firstDer keeps its default of zero.
		/// </summary>
		public CMPos(CMPos t)
		{
			dist = t.dist;
			posL = t.posL;
			dirToNext = t.dirToNext;
		}
		public float Dist { get { return dist; } }
		public Vector3 FirstDer { get { return firstDer; } }
		public Vector3 PosL
		{
			get
			{
				return posL;
			}
		}
		public Vector3 DirToNext { get { return dirToNext; } }
		public void SetDirToNextPos(Vector3 p)
		{
			// Stores the unnormalized vector from this point to p.
			dirToNext = p - PosL;
		}
	}
	[Serializable]
	public class EndTangente
	{
		[SerializeField]
		private Vector3 startPosL;
		[SerializeField]
		private Vector3 dir;
		public EndTangente(Vector3 _p, Vector3 _d)
		{
			StartPosL = _p;
			Dir = _d;
		}
		public Vector3 StartPosL { get { return startPosL; } private set { startPosL = value; } }
		public Vector3 Dir { get { return dir; } private set { dir = value; } }
	}

	public class VChar
	{
		public UIVertex[] vertices;
		public char lChar;
		public int charCode;
		public VChar(UIVertex v1, UIVertex v2, UIVertex v3, UIVertex v4, UIVertex v5, UIVertex v6, char ch)
		{
			vertices = new UIVertex[] { v1, v2, v3, v4, v5, v6 };
			lChar = ch;
			charCode = lChar;
		}
		public Vector3 BL
		{
			get
			{
				// Vertex 4 of the six is treated as the glyph's bottom-left corner.
				return vertices[4].position;
			}
		}
		public Vector3 Center()
		{
			// Midpoint of vertices 0 and 3, the same pair that IsZero compares.
			return (vertices[0].position + vertices[3].position) / 2;
		}
		public void Move(Vector3 move)
		{
			vertices[0].position += move;
			vertices[1].position += move;
			vertices[2].position += move;
			vertices[3].position += move;
			vertices[4].position += move;
			vertices[5].position += move;
		}
		public void Rotate(Vector3 rot)
		{
		}
		public bool IsZero()
		{
			// The quad counts as empty when vertices 0 and 3 share a position.
			return vertices[0].position == vertices[3].position;
		}
	}
}
