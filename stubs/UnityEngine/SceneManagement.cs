// Stand-in for UnityEngine.SceneManagement: scenes are root-object builders that the host registers by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => PlayerLoop.Objects.Where(g => g.transform.parent == null && !g.myDontDestroy && !g.myDestroyed).ToArray();
    }

    public static class SceneManager
    {
        /// <summary>The scenes: name to the action that builds the scene's root objects.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        static string myPending;
        static Scene myActive;

        public static Scene GetActiveScene() => myActive;

        /// <summary>Loads at the start of the next frame, as Unity does.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Scenes.ContainsKey(sceneName))
            {
                throw new ArgumentException($"Scene '{sceneName}' is not registered in SceneManager.Scenes");
            }
            myPending = sceneName;
        }

        internal static void LoadPending()
        {
            if (myPending == null)
            {
                return;
            }
            string name = myPending;
            myPending = null;
            foreach (GameObject go in PlayerLoop.Objects.ToArray())
            {
                if (go.transform.parent == null && !go.myDontDestroy)
                {
                    Object.Destroy(go);
                }
            }
            PlayerLoop.FlushDestroyed();
            myActive = new Scene { name = name };
            Scenes[name]();
        }
    }
}
