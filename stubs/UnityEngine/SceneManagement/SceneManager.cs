// Stand-in of UnityEngine.SceneManagement: the project's scenes are engine data that this build
// does not have, so loading a scene swaps the active scene's name and clears the objects that
// were not kept with DontDestroyOnLoad, then raises sceneLoaded on the next frame.
using System;
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
        public GameObject[] GetRootGameObjects() => EngineLoop.RootObjects().Where(g => !g.m_DontDestroyOnLoad).ToArray();
        public override bool Equals(object other) => other is Scene s && s.name == name;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        static Scene s_Active = new Scene("Game", 0);

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => s_Active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// Unity loads the scene at that index in the build settings; here it only loads a scene
        /// named "Scene" plus the index.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => LoadScene("Scene" + sceneBuildIndex, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync("Scene" + sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync("Scene" + sceneBuildIndex, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new SceneOperation();
            EngineLoop.Post(() =>
            {
                Scene old = s_Active;
                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in old.GetRootGameObjects()) Object.DestroyImmediate(go);
                    sceneUnloaded?.Invoke(old);
                    // Unlike Unity, any name loads, where Unity logs an error for a scene not in
                    // the build settings. The new buildIndex is the old scene's plus one, not the
                    // scene's build index.
                    s_Active = new Scene(sceneName, old.buildIndex + 1);
                    activeSceneChanged?.Invoke(old, s_Active);
                }
                sceneLoaded?.Invoke(mode == LoadSceneMode.Single ? s_Active : new Scene(sceneName, 0), mode);
                op.Finish();
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new SceneOperation();
            // Unity unloads the scene's objects and raises sceneUnloaded; here nothing is
            // destroyed or raised.
            op.Finish();
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene.name);

        sealed class SceneOperation : AsyncOperation
        {
            internal void Finish() => Complete();
        }
    }
}
