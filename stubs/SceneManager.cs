// Stand-in for the Unity engine's scene loading: there are no other scenes here, so a load is only
// recorded.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static readonly List<string> loaded = new();

    public static void LoadScene(string sceneName) => loaded.Add(sceneName);
}
