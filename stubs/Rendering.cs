// Stand-in for the Unity engine's rendering side: materials, renderers, the sprite renderer, the
// animator and the camera hold what the scripts set; nothing is drawn or animated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Material : Object
{
}

public class Renderer : Component
{
    public Material material;
}

public class SpriteRenderer : Renderer
{
    public bool flipX;
}

public class Animator : Component
{
    readonly Dictionary<string, bool> flags = new();
    public float speed = 1;

    public void SetBool(string name, bool value) => flags[name] = value;
    public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;
}

public class Camera : Component
{
    public static Camera main =>
        Engine.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

    /// <summary>Without a screen, every point looks along the camera's forward.</summary>
    public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
}
