// Part of the Unity engine stand-in (not the real engine): renderers, sorting layers, canvases, gizmos (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct SortingLayer
    {
        static readonly List<string> s_Names = new List<string> { "Default" };
        public int id { get; private set; }
        public string name => IDToName(id);
        public int value => GetLayerValueFromID(id);

        // host-only: the project's sorting layers after "Default" (id = index in the list, "Default" = 0).
        public static void Define(params string[] names) { s_Names.Clear(); s_Names.Add("Default"); foreach (var n in names) if (n != "Default") s_Names.Add(n); }

        public static SortingLayer[] layers
        {
            get { var r = new SortingLayer[s_Names.Count]; for (int i = 0; i < r.Length; i++) r[i] = new SortingLayer { id = i }; return r; }
        }
        public static bool IsValid(int id) => id >= 0 && id < s_Names.Count;
        public static int NameToID(string name) { int i = s_Names.IndexOf(name); return i < 0 ? 0 : i; }
        public static string IDToName(int id) => IsValid(id) ? s_Names[id] : "<unknown layer>";
        public static int GetLayerValueFromID(int id) => IsValid(id) ? id : 0;
        public static int GetLayerValueFromName(string name) => NameToID(name);
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
        Material m_Material; bool m_Instanced;
        public Material sharedMaterial { get => m_Material; set { m_Material = value; m_Instanced = false; } }
        public Material material
        {
            get { if (m_Material != null && !m_Instanced) { m_Material = new Material(m_Material); m_Instanced = true; } return m_Material; }
            set { m_Material = value; m_Instanced = false; }
        }
        /// <summary>
        /// Unity reports whether any camera currently renders this renderer; this stub has no
        /// cameras, so the value is just enabled combined with the object being active in the
        /// hierarchy.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; }
    }

    public sealed class TextMesh : Component
    {
        string m_Text = "";
        public string text
        {
            get => m_Text;
            set { if (value == m_Text) return; m_Text = value; Host.RaiseTextChanged(this, value); }
        }
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public Font font { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
        public bool richText { get; set; } = true;
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
        public float scaleFactor { get; set; } = 1f;
        public bool pixelPerfect { get; set; }
        public bool isRootCanvas { get { for (var t = transform.parent; t != null; t = t.parent) if (t.GetComponent<Canvas>() != null) return false; return true; } }
        public Canvas rootCanvas { get { Canvas root = this; for (var t = transform.parent; t != null; t = t.parent) { var c = t.GetComponent<Canvas>(); if (c != null) root = c; } return root; } }
        /// <summary>
        /// Empty here, unlike Unity, which runs the pending layout and graphic rebuilds of all
        /// canvases at this call; in this stub, posted Graphic rebuilds wait for the host.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
        Color m_Color = Color.white;
        public Color GetColor() => m_Color;
        public void SetColor(Color color) => m_Color = color;
        public float GetAlpha() => m_Color.a;
        public void SetAlpha(float alpha) => m_Color.a = alpha;
        public bool cull { get; set; }
        public void Clear() { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
