// Stand-in for UnityEngine.SceneManagement: there is one scene (the one examples/Scene builds), so loading another changes nothing.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Debug.Log("SceneManager.LoadSceneAsync(" + sceneBuildIndex + "): the stand-in has one scene");
            return new AsyncOperation { isDone = true };
        }
    }
}
