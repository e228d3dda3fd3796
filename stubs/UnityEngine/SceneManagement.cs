// Stand-in for UnityEngine.SceneManagement: loading a scene registered with EngineHost.RegisterScene, at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
    }
}
