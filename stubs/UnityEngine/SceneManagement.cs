// Stand-in for Unity's UnityEngine.SceneManagement: scenes by name and build index, as the host
// registered them; a load swaps scenes at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene, buildIndex = Host.sceneNames.IndexOf(Host.activeScene) };
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(Host.sceneNames[sceneBuildIndex]); }
        public static void LoadScene(string sceneName) { Host.nextScene = sceneName; }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Host.sceneNames[sceneBuildIndex]); }

        /// <summary>Progress rises to 0.9 over some frames, then waits for allowSceneActivation.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Host.loads.Add(op);
            return op;
        }
    }
}
