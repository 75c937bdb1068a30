// Stand-in for Unity's scene loading: the level builder of that name builds the scene again.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string sceneName)
    {
        if (Engine.Levels.ContainsKey(sceneName))
            Engine.levelToLoad = sceneName;
        else
            Console.Error.WriteLine($"no level named '{sceneName}' to load");
    }
}
