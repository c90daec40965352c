// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). Scenes are not written: loading one
// destroys what was not kept with DontDestroyOnLoad, runs what the driver's caller put in
// Engine.sceneContents for that name, makes it active and raises sceneLoaded, at the end of the frame.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        public Scene(string n) { name = n; }
    }

    public static class SceneManager
    {
        static string active = "";
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void ResetScenes()
        {
            active = "";
            sceneLoaded = null;
        }

        public static Scene GetActiveScene() { return new Scene(active); }

        public static void LoadScene(string name) { LoadScene(name, LoadSceneMode.Single); }
        public static void LoadScene(string name, LoadSceneMode mode) { Queue(name, mode, new AsyncOperation()); }

        public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(name, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Queue(name, mode, op);
            return op;
        }

        static void Queue(string name, LoadSceneMode mode, AsyncOperation op)
        {
            Engine.pendingSceneLoad = () => Load(name, mode, op);
        }

        static void Load(string name, LoadSceneMode mode, AsyncOperation op)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in Engine.objects.ToList())
                    if (go.transform.parent == null && !go.keptOnLoad) Object.DestroyNow(go);
                active = name;
            }
            if (Engine.sceneContents.TryGetValue(name, out var build)) build();
            op.Complete();
            sceneLoaded?.Invoke(new Scene(name), mode);
        }
    }
}
