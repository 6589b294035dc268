// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). The build settings are a list of
// scene builders that the host fills; a load takes effect at the end of the frame (see Engine).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static readonly List<Action> buildSettings = new List<Action>();
        internal static int active, pending = -1;

        public static int sceneCountInBuildSettings => buildSettings.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}
