// Stand-in for the Unity engine's scene loading: a scene is built by the builder the host
// registered under its name; build index N is the N-th scene registered.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;

        internal Scene(string name) { sceneName = name; }

        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Runtime.LoadScene(sceneName); }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Runtime.buildOrder.Count)
            {
                Debug.Write("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Runtime.LoadScene(Runtime.buildOrder[sceneBuildIndex]);
        }

        public static Scene GetActiveScene() { return new Scene(Runtime.activeScene); }
    }
}
