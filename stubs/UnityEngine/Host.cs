// Part of the Unity engine stand-in (not the real engine): Host (host-only API: frame loop, scenes, keys) and the object registry.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // host-only: everything public here is for the console host and the tests, not for game code.
    public static partial class Host
    {
        internal enum Phase { Idle, Posted, Timers, Start, Fixed, Update, Coroutines, Late, GUI, EndOfFrame, Cleanup }
        internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Custom, Coroutine }

        internal static Phase s_phase = Phase.Idle;
        internal static bool s_building, s_inStep;
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Behaviour> s_live = new List<Behaviour>();
        static Behaviour[] s_liveArray = new Behaviour[0];
        static bool s_liveDirty;
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        static readonly ConcurrentQueue<Action> s_posts = new ConcurrentQueue<Action>();
        const double Eps = 1e-5;

        // ================= public host API =================
        public static event Action<LogType, string> Log;
        public static event Action<Component, string> TextChanged;
        /// <summary>Write every Debug line to Console.Out (default true).</summary>
        public static bool EchoLog { get; set; } = true;
        public static bool QuitRequested { get; private set; }
        public static IReadOnlyList<string> Scenes => s_sceneNames;
        public static string ActiveSceneName => s_activeScene.name;
        /// <summary>Live (scene) GameObjects in creation order.</summary>
        public static GameObject[] Objects { get { var l = new List<GameObject>(); foreach (var g in s_objects) if (g.IsLive) l.Add(g); return l.ToArray(); } }
        public static GameObject[] Roots() { var l = new List<GameObject>(); foreach (var g in s_objects) if (g.IsLive && g.m_transform.m_parent == null) l.Add(g); return l.ToArray(); }

        /// <summary>Thread-safe: runs a on the frame loop at the start of the next frame.</summary>
        public static void Post(Action a) { if (a != null) s_posts.Enqueue(a); }
        /// <summary>Runs a once seconds of game time have passed (skipped if owner was destroyed).</summary>
        public static void After(float seconds, Action a, Object owner = null)
        {
            s_timers.Add(new Timer { due = Time.s_time + Math.Max(0f, seconds), action = a, afterOwner = owner, seq = ++s_seq });
        }
        public static void RaiseTextChanged(Component source, string value)
        {
            try { TextChanged?.Invoke(source, value); } catch (Exception e) { Console.Out.WriteLine("[Exception] in TextChanged handler: " + e.Message); }
        }
        internal static void RaiseLog(LogType type, string message)
        {
            try { Log?.Invoke(type, message); } catch (Exception e) { Console.Out.WriteLine("[Exception] in Log handler: " + e.Message); }
        }

        public static void PressKey(KeyCode key) => Input.Press(key);
        public static void HoldKey(KeyCode key) => Input.Hold(key);
        public static void ReleaseKey(KeyCode key) => Input.Release(key);

        /// <summary>Takes go (and its children) out of the scene: no messages, not found, until Instantiate clones it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            var t = go.m_transform;
            if (t.m_parent != null && !t.m_parent.gameObject.m_isPrefab) { t.m_parent.m_children.Remove(t); t.m_parent = null; }
            MakePrefab(go);
            return go;
        }

        /// <summary>Sends OnApplicationPause(paused) to every active behaviour.</summary>
        public static void ApplicationPause(bool paused) => Broadcast(m => m.OnApplicationPause, new object[] { paused });

        public static void Step(float dt)
        {
            if (s_inStep) throw new InvalidOperationException("Host.Step is not re-entrant");
            s_inStep = true;
            try
            {
                s_phase = Phase.Posted;
                for (int n = s_posts.Count; n > 0 && s_posts.TryDequeue(out var a); n--)
                {
                    try { a(); } catch (Exception e) { Debug.LogException(e); }
                }
                Input.BeginFrame();
                Time.Advance(dt);
                s_phase = Phase.Timers; RunTimers();
                s_phase = Phase.Start; RunStarts();
                s_phase = Phase.Fixed;
                // FixedUpdate runs exactly once per Step whatever dt is, and fixedTime is set
                // equal to time. Unity runs FixedUpdate zero or more times per frame, in steps of
                // Time.fixedDeltaTime, so its fixedTime can lag behind time.
                Time.s_fixedTime = Time.time;
                Time.s_inFixed = true;
                try { CallAll(m => m.FixedUpdate); } finally { Time.s_inFixed = false; }
                ResumeCoroutines(Wait.Fixed);
                s_phase = Phase.Update; CallAll(m => m.Update);
                s_phase = Phase.Coroutines; ResumeCoroutines(Wait.Frame);
                s_phase = Phase.Late; CallAll(m => m.LateUpdate);
                // OnGUI is called once per Step here. Unity calls it several times per frame, once
                // for each GUI event such as layout, repaint and input.
                s_phase = Phase.GUI; CallAll(m => m.OnGUI);
                s_phase = Phase.EndOfFrame; ResumeCoroutines(Wait.EndOfFrame);
                s_phase = Phase.Cleanup;
                ProcessDestroys();
                if (s_pendingScene >= 0)
                {
                    int i = s_pendingScene; s_pendingScene = -1;
                    LoadSceneNow(i, s_pendingMode);
                    ProcessDestroys();
                }
            }
            finally { s_phase = Phase.Idle; s_inStep = false; }
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4));
            for (int i = 0; i < n && !QuitRequested; i++) Step(dt);
        }

        public static void RegisterScene(string name, Action build)
        {
            int i = SceneIndex(name);
            if (i >= 0) s_sceneBuilders[i] = build;
            else { s_sceneNames.Add(name); s_sceneBuilders.Add(build); }
        }
        /// <summary>Loads a registered scene at once (outside the frame loop).</summary>
        public static void LoadFirstScene(string name)
        {
            int i = SceneIndex(name);
            if (i < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered."); return; }
            LoadSceneNow(i, LoadSceneMode.Single);
        }

        /// <summary>For tests: destroys everything, clears time, input, scenes, PlayerPrefs in memory, timers, posts.</summary>
        public static void Reset()
        {
            s_building = false;
            foreach (var g in Roots()) DestroyGameObject(g);
            foreach (var g in s_objects.ToArray()) { g.m_destroyed = true; foreach (var c in g.m_components) c.m_destroyed = true; }
            s_objects.Clear(); s_live.Clear(); s_liveDirty = true;
            s_coroutines.Clear(); s_timers.Clear(); s_pendingDestroy.Clear();
            while (s_posts.TryDequeue(out _)) { }
            s_sceneNames.Clear(); s_sceneBuilders.Clear(); s_pendingScene = -1; s_activeScene = default;
            QuitRequested = false; s_phase = Phase.Idle;
            Time.Reset(); Input.Reset(); PlayerPrefs.ResetMemory(); Application.Reset(); Screen.Reset(); SceneManager.Reset();
            SystemInfo.deviceType = DeviceType.Desktop; SystemInfo.systemMemorySize = 4096;
            StaticState.Reset();
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            Broadcast(m => m.OnApplicationQuit, null);
            try { PlayerPrefs.Save(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ================= scenes =================
        static readonly List<string> s_sceneNames = new List<string>();
        static readonly List<Action> s_sceneBuilders = new List<Action>();
        static int s_pendingScene = -1;
        static LoadSceneMode s_pendingMode;
        internal static Scene s_activeScene;
        internal static int s_sceneHandle;

        internal static int SceneIndex(string name) => s_sceneNames.IndexOf(name);
        internal static void RequestScene(int index, string label, LoadSceneMode mode)
        {
            if (index < 0 || index >= s_sceneNames.Count)
            {
                Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            s_pendingScene = index; s_pendingMode = mode;
        }
        static void LoadSceneNow(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var g in Roots()) if (!g.m_ddol) DestroyGameObject(g);
            var scene = new Scene { m_name = s_sceneNames[index], m_index = index, m_handle = ++s_sceneHandle };
            if (mode == LoadSceneMode.Single) { s_activeScene = scene; Time.s_levelLoadTime = Time.s_time; }
            s_building = true;
            try { s_sceneBuilders[index]?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_building = false; }
            foreach (var g in s_objects.ToArray()) if (g.IsLive && g.activeInHierarchy) ActivateComponents(g);
            SceneManager.RaiseLoaded(scene, mode);
        }

        // ================= messages =================
        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnGUI, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit;
        }
        static readonly Dictionary<Type, Messages> s_msgCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static Messages MsgFor(Type t)
        {
            if (s_msgCache.TryGetValue(t, out var m)) return m;
            m = new Messages
            {
                Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), Start = FindMethod(t, "Start", 0),
                Update = FindMethod(t, "Update", 0), LateUpdate = FindMethod(t, "LateUpdate", 0), FixedUpdate = FindMethod(t, "FixedUpdate", 0),
                OnGUI = FindMethod(t, "OnGUI", 0), OnDisable = FindMethod(t, "OnDisable", 0), OnDestroy = FindMethod(t, "OnDestroy", 0),
                OnApplicationPause = FindMethod(t, "OnApplicationPause", 1), OnApplicationQuit = FindMethod(t, "OnApplicationQuit", 0),
            };
            s_msgCache[t] = m;
            return m;
        }

        /// <summary>A method of that name and parameter count, any access, declared on t or a base class below Behaviour.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (s_methodCache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == paramCount) { found = mi; break; }
                if (found != null) break;
            }
            s_methodCache[key] = found;
            return found;
        }

        internal static object Call(Object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
            catch (Exception e) { Debug.LogException(e, target); }
            return null;
        }

        static Behaviour[] LiveBehaviours()
        {
            if (s_liveDirty) { s_liveArray = s_live.ToArray(); s_liveDirty = false; }
            return s_liveArray;
        }

        static void CallAll(Func<Messages, MethodInfo> pick)
        {
            foreach (var b in LiveBehaviours())
            {
                var m = pick(b.m_msg);
                if (m == null || b.m_destroyed || !b.m_started || !b.m_enabledCalled) continue;
                Call(b, m, null);
            }
        }

        static void Broadcast(Func<Messages, MethodInfo> pick, object[] args)
        {
            foreach (var b in LiveBehaviours())
            {
                var m = pick(b.m_msg);
                if (m == null || b.m_destroyed || !b.m_go.activeInHierarchy) continue;
                Call(b, m, args);
            }
        }

        static void RunStarts()
        {
            foreach (var b in LiveBehaviours())
            {
                if (b.m_destroyed || b.m_started || !b.m_enabledCalled) continue;
                b.m_started = true;
                if (b.m_msg.Start == null) continue;
                var r = Call(b, b.m_msg.Start, null);
                if (r is IEnumerator e && b is MonoBehaviour mb && !mb.m_destroyed && mb.m_go.activeInHierarchy) StartCoroutine(mb, e, "Start");
            }
        }

        internal static bool SendMessage(GameObject go, string methodName, object value, SendMessageOptions options)
        {
            if (Object.IsNull(go)) return false;
            bool found = false;
            if (go.activeInHierarchy)
            {
                foreach (var c in go.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                    var t = mb.GetType();
                    MethodInfo m = null; object[] args = null;
                    var m1 = FindMethod(t, methodName, 1);
                    if (value != null && m1 != null && m1.GetParameters()[0].ParameterType.IsInstanceOfType(value)) { m = m1; args = new[] { value }; }
                    else if ((m = FindMethod(t, methodName, 0)) != null) args = null;
                    else if (value == null && m1 != null && !m1.GetParameters()[0].ParameterType.IsValueType) { m = m1; args = new object[] { null }; }
                    if (m == null) continue;
                    found = true;
                    Call(mb, m, args);
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!", go);
            return found;
        }

        // ================= registry and activation =================
        internal static Component CreateComponent(Type t, GameObject go)
        {
            if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
                throw new ArgumentException("AddComponent asking for invalid type " + t);
            Component.s_pendingOwner = go;
            try
            {
                var c = (Component)Activator.CreateInstance(t, true);
                c.m_go = go;
                if (c is Behaviour b) b.m_msg = MsgFor(t);
                return c;
            }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            finally { Component.s_pendingOwner = null; }
        }

        internal static void Register(GameObject go)
        {
            go.m_registered = true;
            s_objects.Add(go);
            foreach (var c in go.m_components) if (c is Behaviour b) { s_live.Add(b); s_liveDirty = true; }
        }

        internal static void ComponentAdded(Component c)
        {
            var go = c.m_go;
            if (!go.IsLive || !(c is Behaviour b)) return;
            s_live.Add(b); s_liveDirty = true;
            // While a scene builder runs (s_building), a component added to a live object gets no
            // Awake or OnEnable. These wait until the builder returns and LoadSceneNow activates
            // every live, active object. In Unity, AddComponent on an active object calls Awake
            // and OnEnable at once.
            if (!s_building) ActivateComponent(b);
        }

        static void MakePrefab(GameObject go)
        {
            if (go.m_registered)
            {
                s_objects.Remove(go);
                foreach (var c in go.m_components)
                    if (c is Behaviour b) { s_live.Remove(b); s_liveDirty = true; if (b is MonoBehaviour mb) StopCoroutines(mb); }
                go.m_registered = false;
            }
            go.m_isPrefab = true;
            foreach (var ch in go.m_transform.m_children) MakePrefab(ch.gameObject);
        }

        static void ActivateComponent(Behaviour b)
        {
            var go = b.m_go;
            if (b.m_destroyed || !go.IsLive || !go.activeInHierarchy) return;
            if (!b.m_awoken)
            {
                b.m_awoken = true;
                if (b.m_msg.Awake != null) Call(b, b.m_msg.Awake, null);
            }
            if (b.m_enabled && !b.m_enabledCalled && !b.m_destroyed && go.activeInHierarchy)
            {
                b.m_enabledCalled = true;
                if (b.m_msg.OnEnable != null) Call(b, b.m_msg.OnEnable, null);
            }
        }

        static void ActivateComponents(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
                if (c is Behaviour b) ActivateComponent(b);
        }

        internal static void ActivateTree(GameObject go)
        {
            if (s_building || !go.IsLive || !go.activeInHierarchy) return;
            ActivateComponents(go);
            foreach (var ch in go.m_transform.m_children.ToArray()) ActivateTree(ch.gameObject);
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
            {
                if (!(c is Behaviour b) || b.m_destroyed) continue;
                if (b is MonoBehaviour mb) StopCoroutines(mb);
                if (b.m_enabledCalled)
                {
                    b.m_enabledCalled = false;
                    if (go.IsLive && b.m_msg.OnDisable != null) Call(b, b.m_msg.OnDisable, null);
                }
            }
            foreach (var ch in go.m_transform.m_children.ToArray()) DeactivateTree(ch.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_go == null) return;
            if (b.m_enabled) { if (!s_building) ActivateComponent(b); }
            else if (b.m_enabledCalled)
            {
                b.m_enabledCalled = false;
                if (b.m_go.IsLive && b.m_msg.OnDisable != null) Call(b, b.m_msg.OnDisable, null);
            }
        }

        internal static void Reparented(Transform t, bool wasActive)
        {
            var go = t.gameObject;
            if (t.m_parent != null && t.m_parent.gameObject.m_isPrefab && !go.m_isPrefab) { MakePrefab(go); return; }
            bool now = go.activeInHierarchy;
            if (wasActive && !now) DeactivateTree(go);
            else if (!wasActive && now) ActivateTree(go);
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (var g in s_objects) { if (g.m_transform == t) return i; if (g.IsLive && g.m_transform.m_parent == null) i++; }
            return -1;
        }

        internal static IEnumerable<Object> LiveComponents(Type type, bool includeInactive)
        {
            foreach (var go in s_objects.ToArray())
            {
                if (!go.IsLive || (!includeInactive && !go.activeInHierarchy)) continue;
                foreach (var c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject FindActive(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            var parts = name.Trim('/').Split('/');
            foreach (var go in s_objects)
            {
                if (!go.IsLive || !go.activeInHierarchy) continue;
                var t = go.m_transform; bool ok = true;
                for (int i = parts.Length - 1; i >= 0; i--)
                {
                    if (t == null || t.gameObject.name != parts[i]) { ok = false; break; }
                    t = t.m_parent;
                }
                if (ok && (!rooted || t == null)) return go;
            }
            return null;
        }

        // ================= destroy =================
        internal static void QueueDestroy(Object o)
        {
            if (!Object.IsNull(o) && !s_pendingDestroy.Contains(o)) s_pendingDestroy.Add(o);
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; s_pendingDestroy.Count > 0 && guard < 100; guard++)
            {
                var batch = s_pendingDestroy.ToArray(); s_pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject go) DestroyGameObject(go);
            else if (o is Transform t) Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.", t);
            else if (o is Component c) DestroyComponent(c);
            else o.m_destroyed = true;
        }

        static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var ch in go.m_transform.m_children) CollectTree(ch.gameObject, into);
        }

        static readonly HashSet<GameObject> s_dying = new HashSet<GameObject>();

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroyed || !s_dying.Add(go)) return;
            try
            {
                var tree = new List<GameObject>(); CollectTree(go, tree);
                bool live = go.IsLive;
                if (live && go.activeInHierarchy) DeactivateTree(go);
                foreach (var g in tree)
                    foreach (var c in g.m_components.ToArray())
                    {
                        if (!(c is Behaviour b) || b.m_destroyed) continue;
                        if (b is MonoBehaviour mb) { StopCoroutines(mb); CancelInvoke(mb, null); }
                        if (live && b.m_awoken && b.m_msg.OnDestroy != null) Call(b, b.m_msg.OnDestroy, null);
                    }
                var t = go.m_transform;
                if (t.m_parent != null) { t.m_parent.m_children.Remove(t); t.m_parent = null; }
                var set = new HashSet<GameObject>(tree);
                foreach (var g in tree)
                {
                    g.m_destroyed = true;
                    foreach (var c in g.m_components) c.m_destroyed = true;
                }
                s_objects.RemoveAll(set.Contains);
                s_live.RemoveAll(b => set.Contains(b.m_go)); s_liveDirty = true;
            }
            finally { s_dying.Remove(go); }
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                bool live = b.m_go != null && b.m_go.IsLive;
                if (b.m_enabledCalled) { b.m_enabledCalled = false; if (live && b.m_msg.OnDisable != null) Call(b, b.m_msg.OnDisable, null); }
                if (b is MonoBehaviour mb) { StopCoroutines(mb); CancelInvoke(mb, null); }
                if (live && b.m_awoken && b.m_msg.OnDestroy != null) Call(b, b.m_msg.OnDestroy, null);
                if (s_live.Remove(b)) s_liveDirty = true;
            }
            c.m_go?.m_components.Remove(c);
            c.m_destroyed = true;
        }
    }
}
