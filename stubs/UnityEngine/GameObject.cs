// Part of the Unity engine stand-in (not the real engine): GameObject, SendMessageOptions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_registered, m_isPrefab, m_ddol;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every new GameObject here gets a RectTransform as its transform. Unity gives a plain
            // Transform to an object made with new GameObject.
            m_transform = (Transform)Host.CreateComponent(typeof(RectTransform), this);
            m_components.Add(m_transform);
            Host.Register(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(bool bare) { }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        /// <summary>
        /// This stub accepts any string as a tag. Unity throws when a tag is set that is not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (m_transform == null || m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy);
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
        internal bool IsLive => m_registered && !m_isPrefab && !m_destroyed;

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            // Calling this on a destroyed object does nothing here. Unity throws
            // MissingReferenceException when a destroyed GameObject is used.
            if (m_activeSelf == value || m_destroyed) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was && !now) Host.DeactivateTree(this);
            else if (!was && now) Host.ActivateTree(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return m_transform;
            var c = Host.CreateComponent(componentType, this);
            m_components.Add(c);
            Host.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in m_components) if (c is T t && !c.m_destroyed) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c; return null; }
        public Component GetComponent(string type) { foreach (var c in m_components) if (c.GetType().Name == type && !c.m_destroyed) return c; return null; }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in m_components) if (c is T t && !c.m_destroyed) l.Add(t); return l.ToArray(); }
        public Component[] GetComponents(Type type) { var l = new List<Component>(); foreach (var c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) l.Add(c); return l.ToArray(); }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in m_transform.m_children)
            {
                var r = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default;
        }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>(); Collect(type, includeInactive, l);
            return l.Count > 0 ? l[0] : null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<Component>(); Collect(typeof(T), includeInactive, l);
            var r = new T[l.Count]; for (int i = 0; i < r.Length; i++) r[i] = (T)(object)l[i];
            return r;
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive));
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>(); Collect(type, includeInactive, l); return l.ToArray();
        }
        internal void Collect(Type type, bool includeInactive, List<Component> into)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) into.Add(c);
            foreach (var child in m_transform.m_children) child.gameObject.Collect(type, includeInactive, into);
        }
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (var t = m_transform; t != null; t = t.m_parent)
                if (includeInactive || t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            for (var t = m_transform; t != null; t = t.m_parent)
                if (includeInactive || t.gameObject.activeInHierarchy) l.AddRange(t.gameObject.GetComponents<T>());
            return l.ToArray();
        }

        // ---- messages ----
        public void SendMessage(string methodName) => Host.SendMessage(this, methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Host.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Host.SendMessage(this, methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Host.SendMessage(this, methodName, value, options);
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            var all = new List<Component>(); Collect(typeof(Transform), false, all);
            bool any = false;
            foreach (var t in all) any |= Host.SendMessage(t.gameObject, methodName, parameter, SendMessageOptions.DontRequireReceiver);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!", this);
        }

        // ---- find ----
        public static GameObject Find(string name) => Host.FindActive(name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that matches no live, active object gives null here even if the tag was never
        /// defined. Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Host.s_objects) if (go.IsLive && go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (var go in Host.s_objects) if (go.IsLive && go.activeInHierarchy && go.tag == tag) l.Add(go);
            return l.ToArray();
        }
    }
}
