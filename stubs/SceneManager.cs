// Stand-in for Unity's scene loading: the level builder of that name builds the scene again.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string sceneName) => Engine.levelToLoad = sceneName;
}
