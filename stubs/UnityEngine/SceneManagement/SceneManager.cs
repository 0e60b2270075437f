// Part of the Unity engine stand-in (not the real engine): UnityEngine.SceneManagement over the host's scene list.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string m_name; internal int m_index; internal int m_handle;
        public string name => m_name;
        public int buildIndex => m_index;
        /// <summary>
        /// Built from the name under Assets/Scenes, whereas Unity gives the scene asset's real
        /// project path.
        /// </summary>
        public string path => m_name == null ? null : "Assets/Scenes/" + m_name + ".unity";
        public int handle => m_handle;
        public bool isLoaded => m_name != null && m_handle == Host.s_sceneHandle;
        public bool IsValid() => m_name != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects() => isLoaded ? Host.Roots() : new GameObject[0];
        public static bool operator ==(Scene a, Scene b) => a.m_handle == b.m_handle;
        public static bool operator !=(Scene a, Scene b) => a.m_handle != b.m_handle;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => m_handle;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCount => Host.ActiveSceneName == null ? 0 : 1;
        public static int sceneCountInBuildSettings => Host.Scenes.Count;
        public static Scene GetActiveScene() => Host.s_activeScene;
        /// <summary>
        /// The index is ignored and every index gives the active scene, whereas Unity returns the
        /// loaded scene at that position.
        /// </summary>
        public static Scene GetSceneAt(int index) => Host.s_activeScene;
        public static Scene GetSceneByName(string name) => Host.s_activeScene.name == name ? Host.s_activeScene : default;
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Host.RequestScene(Host.SceneIndex(sceneName), sceneName, mode);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Host.RequestScene(sceneBuildIndex, "#" + sceneBuildIndex, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { LoadScene(sceneName, mode); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { LoadScene(sceneBuildIndex); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex, mode); return new AsyncOperation(); }

        internal static void RaiseLoaded(Scene s, LoadSceneMode mode)
        {
            var h = sceneLoaded; if (h == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> d in h.GetInvocationList())
            {
                try { d(s, mode); } catch (Exception e) { Debug.LogException(e); }
            }
        }
        internal static void Reset() => sceneLoaded = null;
    }
}
