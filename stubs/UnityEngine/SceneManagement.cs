// Stand-in for Unity's SceneManager: an asynchronous load that, once activated, clears every object not kept on load.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            World.sceneLoad = op;
            return op;
        }
    }
}
