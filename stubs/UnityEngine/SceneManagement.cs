// Stand-in for the Unity engine's scene module: scenes are made by builders that the start program registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
        internal List<GameObject> kokler = new List<GameObject>();
        public GameObject[] GetRootGameObjects() { return kokler.ToArray(); }
    }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> Kurucular = new Dictionary<string, Action>();
        internal static Scene aktif;

        public static Scene GetActiveScene() { return aktif; }
        // The scene loads at the start of the next frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Motor.bekleyenSahne = sceneName;
            return Motor.islem = new AsyncOperation();
        }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
    }
}
