// Part of the Unity engine stand-in (not the real engine): Host internals for timers (Invoke, After), coroutines and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Host
    {
        // ================= timers: Invoke, InvokeRepeating, After, delayed Destroy =================
        sealed class Timer
        {
            public double due; public float rate = -1f; public long seq; public bool dead;
            public MonoBehaviour owner; public string method; public MethodInfo mi;
            public Action action; public Object afterOwner;
        }
        static readonly List<Timer> s_timers = new List<Timer>();
        static long s_seq;

        internal static void AddInvoke(MonoBehaviour mb, string methodName, float time, float repeatRate)
        {
            var mi = FindMethod(mb.GetType(), methodName, 0);
            if (mi == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + methodName + " couldn't be called.", mb); return; }
            if (repeatRate != -1f && repeatRate <= 0.00001f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            s_timers.Add(new Timer { due = Time.s_time + Math.Max(0f, time), rate = repeatRate, owner = mb, method = methodName, mi = mi, seq = ++s_seq });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string methodName)
        {
            foreach (var t in s_timers) if (ReferenceEquals(t.owner, mb) && (methodName == null || t.method == methodName)) t.dead = true;
        }
        internal static bool IsInvoking(MonoBehaviour mb, string methodName)
        {
            foreach (var t in s_timers) if (!t.dead && ReferenceEquals(t.owner, mb) && (methodName == null || t.method == methodName)) return true;
            return false;
        }

        static void RunTimers()
        {
            double now = Time.s_time + Eps;
            var due = new List<Timer>();
            foreach (var t in s_timers) if (!t.dead && t.due <= now) due.Add(t);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
            foreach (var t in due)
            {
                for (int guard = 0; !t.dead && t.due <= now && guard < 1000; guard++)
                {
                    Fire(t);
                    if (t.rate > 0f) t.due += t.rate; else t.dead = true;
                }
            }
            s_timers.RemoveAll(t => t.dead);
        }

        static void Fire(Timer t)
        {
            if (t.owner != null)
            {
                if (t.owner.m_destroyed) { t.dead = true; return; }
                Call(t.owner, t.mi, null);
            }
            else
            {
                if (!ReferenceEquals(t.afterOwner, null) && t.afterOwner.m_destroyed) { t.dead = true; return; }
                try { t.action?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        // ================= coroutines =================
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.m_destroyed || mb.m_go == null || !mb.m_go.IsLive || !mb.m_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!", mb);
                return null;
            }
            var co = new Coroutine { m_owner = mb, m_root = routine, m_name = name };
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            mb.m_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void FinishCoroutine(Coroutine co)
        {
            if (co.m_done) return;
            co.m_done = true;
            s_coroutines.Remove(co);
            co.m_owner.m_coroutines.Remove(co);
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            if (mb.m_coroutines.Count == 0) return;
            foreach (var c in mb.m_coroutines.ToArray()) FinishCoroutine(c);
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_done)
            {
                var top = co.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, co.m_owner); FinishCoroutine(co); return; }
                if (co.m_done) return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { FinishCoroutine(co); ResumeWaiters(co); return; }
                    continue;
                }
                if (SetWait(co, top.Current)) return;
            }
        }

        // A coroutine waiting on co (yield return StartCoroutine(...)) goes on in the same frame, like Unity.
        static void ResumeWaiters(Coroutine co)
        {
            if (s_phase == Phase.Idle) return;
            foreach (var w in s_coroutines.ToArray())
                if (!w.m_done && w.m_wait == Wait.Coroutine && ReferenceEquals(w.m_waitObj, co)) { w.m_waitObj = null; w.m_wait = Wait.Frame; w.m_waitFrame = int.MaxValue; Advance(w); }
        }

        /// <summary>Records what the coroutine waits for; false when a nested enumerator was pushed (step it at once).</summary>
        static bool SetWait(Coroutine co, object y)
        {
            int next = Time.frameCount + 1;
            co.m_waitObj = null;
            switch (y)
            {
                case WaitForSeconds w: co.m_wait = Wait.Seconds; co.m_waitTime = Time.s_time + w.m_Seconds; co.m_waitFrame = next; return true;
                case WaitForEndOfFrame _:
                    co.m_wait = Wait.EndOfFrame;
                    co.m_waitFrame = s_phase != Phase.Idle && s_phase < Phase.EndOfFrame ? Time.frameCount : next; return true;
                case WaitForFixedUpdate _:
                    co.m_wait = Wait.Fixed;
                    co.m_waitFrame = s_phase != Phase.Idle && s_phase <= Phase.Fixed ? Time.frameCount : next; return true;
                case CustomYieldInstruction c: co.m_wait = Wait.Custom; co.m_waitObj = c; co.m_waitFrame = next; return true;
                case Coroutine c: co.m_wait = Wait.Coroutine; co.m_waitObj = c; co.m_waitFrame = next; return true;
                case IEnumerator e: co.m_stack.Push(e); return false;
                default: co.m_wait = Wait.Frame; co.m_waitFrame = next; return true;
            }
        }

        static void ResumeCoroutines(Wait phase)
        {
            if (s_coroutines.Count == 0) return;
            foreach (var co in s_coroutines.ToArray())
            {
                if (co.m_done || co.m_waitFrame > Time.frameCount) continue;
                bool ready;
                switch (co.m_wait)
                {
                    case Wait.Fixed: ready = phase == Wait.Fixed; break;
                    case Wait.EndOfFrame: ready = phase == Wait.EndOfFrame; break;
                    case Wait.Frame: ready = phase == Wait.Frame; break;
                    case Wait.Seconds: ready = phase == Wait.Frame && Time.s_time + Eps >= co.m_waitTime; break;
                    case Wait.Coroutine: ready = phase == Wait.Frame && ((Coroutine)co.m_waitObj).m_done; break;
                    case Wait.Custom:
                        if (phase != Wait.Frame) { ready = false; break; }
                        try { ready = !((CustomYieldInstruction)co.m_waitObj).keepWaiting; }
                        catch (Exception e) { Debug.LogException(e, co.m_owner); FinishCoroutine(co); continue; }
                        break;
                    default: ready = false; break;
                }
                if (ready) Advance(co);
            }
        }

        // ================= Instantiate =================
        internal static Object Clone(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 pos, Quaternion rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = original.ShallowCopy();
                copy.Renew();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneTree(src, map, pairs);
            var visited = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map, visited);
            root.name = src.name + "(Clone)";

            var rt = root.m_transform; var st = src.m_transform;
            if (!Object.IsNull(parent)) { rt.m_parent = parent; parent.m_children.Add(rt); }
            if (hasPose) { rt.position = pos; rt.rotation = rot; }
            else if (Object.IsNull(parent) ? st.m_parent != null : worldStays)
            {
                rt.position = st.position; rt.rotation = st.rotation;
                Vector3 ws = st.lossyScale, ps = rt.m_parent != null ? rt.m_parent.lossyScale : new Vector3(1f, 1f, 1f);
                rt.m_localScale = new Vector3(Transform.Div(ws.x, ps.x), Transform.Div(ws.y, ps.y), Transform.Div(ws.z, ps.z));
            }

            var tree = new List<GameObject>(); CollectTree(root, tree);
            if (rt.m_parent != null && rt.m_parent.gameObject.m_isPrefab) foreach (var g in tree) g.m_isPrefab = true;
            else
            {
                foreach (var g in tree) Register(g);
                if (!s_building) ActivateTree(root);
            }
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(true) { name = src.name, tag = src.tag, layer = src.layer, hideFlags = src.hideFlags };
            g.m_activeSelf = src.m_activeSelf;
            map[src] = g;
            foreach (var c in src.m_components)
            {
                if (c.m_destroyed) continue;
                var d = CreateComponent(c.GetType(), g);
                if (c is Transform st) { g.m_transform = (Transform)d; g.m_transform.CopyFrom(st); }
                else pairs.Add(new KeyValuePair<Component, Component>(c, d));
                if (c is Behaviour sb) ((Behaviour)d).m_enabled = sb.m_enabled;
                g.m_components.Add(d);
                map[c] = d;
            }
            foreach (var ch in src.m_transform.m_children)
            {
                if (ch.m_destroyed) continue;
                var cg = CloneTree(ch.gameObject, map, pairs);
                cg.m_transform.m_parent = g.m_transform;
                g.m_transform.m_children.Add(cg.m_transform);
            }
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_copyFields = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Assembly s_engine = typeof(Object).Assembly;

        static bool HasAttr(MemberInfo m, string name)
        {
            foreach (var a in m.GetCustomAttributes(true)) { var n = a.GetType().Name; if (n == name || n == name + "Attribute") return true; }
            return false;
        }

        /// <summary>Fields copied by Instantiate: all fields of engine (stand-in) types; for game types, the fields Unity serializes.</summary>
        static FieldInfo[] CopyFieldsFor(Type type)
        {
            if (s_copyFields.TryGetValue(type, out var r)) return r;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (t.Assembly == s_engine) { list.Add(f); continue; }
                    if (!f.IsInitOnly && (f.IsPublic || HasAttr(f, "SerializeField")) && IsSerializableType(f.FieldType)) list.Add(f);
                }
            r = list.ToArray();
            s_copyFields[type] = r;
            return r;
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsValueType || t == typeof(string)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            return DeepCopyable(t);
        }

        static bool DeepCopyable(Type t)
        {
            if (t.IsInterface || t.IsAbstract || t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"))) return false;
            if (t.IsDefined(typeof(CompilerGeneratedAttribute), false)) return false;
            return t.IsSerializable || t.Assembly == s_engine;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map, Dictionary<object, object> visited)
        {
            foreach (var f in CopyFieldsFor(src.GetType()))
            {
                try { f.SetValue(dst, CopyValue(f.GetValue(src), map, visited)); }
                catch (Exception e) { Debug.LogWarning("Instantiate: field " + f.DeclaringType.Name + "." + f.Name + " not copied: " + e.Message); }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> visited)
        {
            // A null stays null in the clone, whereas Unity's serializer gives a null field of a
            // serializable class, array or List a new empty instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Delegate d) return RemapDelegate(d, map);
            if (visited.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length); visited[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, visited), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t); visited[v] = nl;
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, visited));
                return nl;
            }
            if (!DeepCopyable(t)) return v;
            // Nested plain objects are cloned with every field, serialized or not, and keep their
            // runtime type, while Unity's default serializer copies only serializable fields and
            // rebuilds by declared type. Because visited is shared for the whole Instantiate, one
            // object reached from two fields stays one shared copy here. Unity writes each such
            // reference inline, so it becomes separate copies.
            var c = s_memberwiseClone.Invoke(v, null); visited[v] = c;
            for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(c, CopyValue(f.GetValue(v), map, visited));
            return c;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            var list = d.GetInvocationList();
            bool changed = false;
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i].Target is Object o && map.TryGetValue(o, out var n))
                {
                    try { list[i] = Delegate.CreateDelegate(list[i].GetType(), n, list[i].Method); changed = true; } catch (ArgumentException) { }
                }
            }
            return changed ? Delegate.Combine(list) : d;
        }
    }
}
