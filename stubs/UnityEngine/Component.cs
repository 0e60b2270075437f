// Part of the Unity engine stand-in (not the real engine): Component, Behaviour, MonoBehaviour, Collider2D, Physics2D.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject s_pendingOwner;
        internal GameObject m_go;

        public Component() { m_go = s_pendingOwner; s_pendingOwner = null; }

        public GameObject gameObject => m_go;
        public Transform transform => m_go?.m_transform;
        public override string name { get => m_go != null ? m_go.name : base.name; set { if (m_go != null) m_go.name = value; else base.name = value; } }
        public string tag { get => m_go.tag; set => m_go.tag = value; }
        /// <summary>
        /// A plain string comparison in this stub, so a tag that is not defined gives false, unlike
        /// Unity, which reports an error that the tag is not defined.
        /// </summary>
        public bool CompareTag(string t) => m_go.tag == t;

        public T GetComponent<T>() => m_go.GetComponent<T>();
        public Component GetComponent(Type type) => m_go.GetComponent(type);
        public Component GetComponent(string type) => m_go.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_go.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_go.GetComponents<T>();
        public Component[] GetComponents(Type type) => m_go.GetComponents(type);
        public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => m_go.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => m_go.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_go.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => m_go.GetComponentsInChildren(includeInactive, result);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_go.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => m_go.GetComponentInParent<T>(includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_go.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName) => m_go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => m_go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_go.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName) => m_go.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, object parameter) => m_go.BroadcastMessage(methodName, parameter);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => m_go.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken, m_enabledCalled, m_started;
        internal Host.Messages m_msg;

        public virtual bool enabled
        {
            get => m_enabled;
            set { if (m_enabled == value) return; m_enabled = value; Host.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled => m_enabled && m_go != null && m_go.activeInHierarchy && m_awoken;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; } = true;
        public static void print(object message) => Debug.Log(message);

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Host.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? Host.FindMethod(GetType(), methodName, value == null ? 1 : 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!", this);
                return null;
            }
            IEnumerator e;
            try { e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (System.Reflection.TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, this); return null; }
            return Host.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_owner == this) Host.FinishCoroutine(routine); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in m_coroutines.ToArray()) if (c.m_root == routine) Host.FinishCoroutine(c);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in m_coroutines.ToArray()) if (c.m_name == methodName) Host.FinishCoroutine(c);
        }
        public void StopAllCoroutines() { foreach (var c in m_coroutines.ToArray()) Host.FinishCoroutine(c); }

        // ---- invoke ----
        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Host.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);
        public bool IsInvoking() => Host.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Host.IsInvoking(this, methodName);
    }

    // Plain components: there is no physics in the stand-in, only point tests against the (unrotated) boxes.
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        /// <summary>
        /// Always false for a collider type that does not override it in this stub, unlike Unity,
        /// where every collider shape answers from its own geometry.
        /// </summary>
        public virtual bool OverlapPoint(Vector2 point) => false;
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 s = transform.lossyScale, c = transform.position;
            return Mathf.Abs(point.x - c.x - offset.x * s.x) <= Mathf.Abs(size.x * s.x) / 2f && Mathf.Abs(point.y - c.y - offset.y * s.y) <= Mathf.Abs(size.y * s.y) / 2f;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Tests all layers (~0) in this stub, unlike Unity, whose default mask is
        /// Physics2D.DefaultRaycastLayers, which leaves out the Ignore Raycast layer.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point) => OverlapPoint(point, ~0);
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point)) return c;
            return null;
        }
    }
}
