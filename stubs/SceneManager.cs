// Stand-in for Unity's scene loading: a scene is rebuilt by the level builder registered under its name.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string sceneName)
    {
        if (Engine.Levels.ContainsKey(sceneName))
            Engine.levelToLoad = sceneName;
        else
            Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded: no level is registered under that name");
    }
}
