// Part of the Unity engine stand-in (not the real engine): UnityEngine.Object (identity, null semantics, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Object keeps the rule that a destroyed object compares equal to null and converts to false,
    /// and hands destroying, cloning and finding to Host.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int s_nextId;
        internal int m_id = ++s_nextId;
        internal bool m_destroyed;
        string m_name = "";

        public virtual string name { get => m_name; set => m_name = value; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => m_id;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : (other == null && m_destroyed);
        public override int GetHashCode() => m_id;
        public override string ToString() => m_destroyed ? "null" : name + " (" + GetType().FullName + ")";

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) Host.After(t, () => Host.QueueDestroy(obj)); else Host.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        /// <summary>
        /// allowDestroyingAssets is ignored and the call goes straight to Host.DestroyNow; Unity
        /// refuses to destroy an asset, with an error, unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            // Unity only accepts a root GameObject, or a component on one, and logs a warning
            // otherwise; here a child marks its whole root hierarchy instead.
            go.transform.root.gameObject.m_ddol = true;
        }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Host.Clone(original, null, false, false, default, default);
        public static Object Instantiate(Object original, Transform parent) => Host.Clone(original, parent, false, false, default, default);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Host.Clone(original, parent, instantiateInWorldSpace, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone(original, null, false, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Host.Clone(original, parent, false, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null, false, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Host.Clone(original, parent, false, false, default, default);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Host.Clone(original, parent, worldPositionStays, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Host.Clone(original, null, false, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Host.Clone(original, parent, false, true, position, rotation);

        internal Object ShallowCopy() => (Object)MemberwiseClone();
        internal void Renew() { m_id = ++s_nextId; m_destroyed = false; }

        // ---- Find ----
        public static T FindObjectOfType<T>() => FindObjectOfType<T>(false);
        public static T FindObjectOfType<T>(bool includeInactive)
        {
            foreach (var c in Host.LiveComponents(typeof(T), includeInactive)) return (T)(object)c;
            return default;
        }
        public static T[] FindObjectsOfType<T>() => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var c in Host.LiveComponents(typeof(T), includeInactive)) list.Add((T)(object)c);
            return list.ToArray();
        }
        public static Object FindObjectOfType(Type type) { foreach (var c in Host.LiveComponents(type, false)) return c; return null; }
        public static Object[] FindObjectsOfType(Type type) => new List<Object>(Host.LiveComponents(type, false)).ToArray();
    }
}
