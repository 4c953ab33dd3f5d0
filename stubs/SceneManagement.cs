// Stand-in for UnityEngine.SceneManagement: the scenes are the host's list in build order, and a load
// happens at the end of the frame that asks for it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.load = sceneBuildIndex;
        public static Scene GetActiveScene() => new() { buildIndex = Host.scene };
    }
}
