// Stand-in of Unity's scene manager: a plain replacement, not Unity itself. Scenes are built by
// what the host registered in UnityHost.scenes.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad, builds the scene, then raises sceneLoaded.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var gameObject in GameObject._all.Where(g => !g._kept && g.transform.parent == null).ToArray())
                UnityHost.DestroyNow(gameObject);
            UnityHost.scenes[sceneName]();
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }
    }
}
