// Stand-in for the Unity engine's physics: axis-aligned boxes, gravity, forces, contacts and ray
// casts; no rotation, friction or bodies pushing each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
    public bool isTrigger;
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    internal Vector3 min => transform.position + center - size / 2;
    internal Vector3 max => transform.position + center + size / 2;
}

public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1;
    public bool useGravity = true;
    public RigidbodyConstraints constraints;
    Vector3 force;

    /// <summary>
    /// Only the exact FreezeAll value holds a body still; a position flag on its own is ignored
    /// here, while Unity freezes each flagged axis.
    /// </summary>
    bool frozen => constraints == RigidbodyConstraints.FreezeAll;

    /// <summary>The force acts over the next step.</summary>
    public void AddForce(Vector3 force) => this.force += force;
    public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;

    public void MovePosition(Vector3 position)
    {
        if (!frozen) transform.position = position;
    }

    internal void Step()
    {
        velocity = frozen ? Vector3.zero : velocity + ((useGravity ? Physics.gravity : Vector3.zero) + force / mass) * Time.deltaTime;
        force = Vector3.zero;
        transform.position += velocity * Time.deltaTime;
    }
}

public class Collision
{
    /// <summary>
    /// Carries only the other object; Unity's Collision also gives contact points, impulse and
    /// relative velocity.
    /// </summary>
    public GameObject gameObject;
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit
{
    public float distance;
    public Vector3 point;
    public Transform transform;
}

public static class LayerMask
{
    /// <summary>Layer names by number, filled by a host.</summary>
    public static readonly string[] names = new string[32];

    public static int GetMask(params string[] layerNames) => layerNames.Sum(n => Array.IndexOf(names, n) is int i && i >= 0 ? 1 << i : 0);
}

public static class Physics
{
    /// <summary>
    /// Fixed here, while Unity lets Physics.gravity be set.
    /// </summary>
    public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
    internal static HashSet<(BoxCollider, BoxCollider)> contacts = new();

    static BoxCollider[] Boxes() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).ToArray();

    static float Overlap(BoxCollider a, BoxCollider b, int axis) => Math.Min(a.max[axis], b.max[axis]) - Math.Max(a.min[axis], b.min[axis]);

    /// <summary>Moves the bodies, pushes them out of static boxes, then sends Enter, Stay and Exit.</summary>
    internal static void Step()
    {
        BoxCollider[] boxes = Boxes(), walls = boxes.Where(b => !b.isTrigger && b.GetComponent<Rigidbody>() == null).ToArray();
        foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null))
        {
            body.Step();
            foreach (BoxCollider own in body.GetComponents<BoxCollider>().Where(c => !c.isTrigger))
            {
                foreach (BoxCollider wall in walls)
                {
                    float[] depth = { Overlap(own, wall, 0), Overlap(own, wall, 1), Overlap(own, wall, 2) };
                    int axis = Array.IndexOf(depth, depth.Min());
                    if (depth[axis] <= 1e-4f) continue;
                    Vector3 push = Vector3.zero, velocity = body.velocity;
                    push[axis] = own.min[axis] + own.max[axis] > wall.min[axis] + wall.max[axis] ? depth[axis] : -depth[axis];
                    body.transform.position += push;
                    velocity[axis] = 0;
                    body.velocity = velocity;
                }
            }
        }

        var now = new HashSet<(BoxCollider, BoxCollider)>();
        for (int i = 0; i < boxes.Length; i++)
        {
            for (int j = i + 1; j < boxes.Length; j++)
            {
                BoxCollider a = boxes[i], b = boxes[j];
                if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() ?? b.GetComponent<Rigidbody>()) != null
                    && Overlap(a, b, 0) >= -1e-4f && Overlap(a, b, 1) >= -1e-4f && Overlap(a, b, 2) >= -1e-4f) now.Add((a, b));
            }
        }
        foreach (var pair in now) Contact(pair, contacts.Contains(pair) ? "Stay" : "Enter");
        foreach (var pair in contacts.Except(now).ToArray()) Contact(pair, "Exit");
        contacts = now;
    }

    static void Contact((BoxCollider a, BoxCollider b) pair, string phase)
    {
        bool trigger = pair.a.isTrigger || pair.b.isTrigger;
        pair.a.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? pair.b : new Collision { gameObject = pair.b.gameObject });
        pair.b.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? pair.a : new Collision { gameObject = pair.a.gameObject });
    }

    /// <summary>The colliders whose boxes come within the radius of the position.</summary>
    public static Collider[] OverlapSphere(Vector3 position, float radius) =>
        Boxes().Where(b =>
        {
            Vector3 nearest = position;
            for (int i = 0; i < 3; i++) nearest[i] = Math.Clamp(position[i], b.min[i], b.max[i]);
            return (nearest - position).magnitude <= radius;
        }).ToArray<Collider>();

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
        Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

    /// <summary>The nearest box of a layer in the mask that the ray enters within its length.</summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = new RaycastHit { distance = maxDistance };
        foreach (BoxCollider b in Boxes().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float t1 = (b.min[i] - ray.origin[i]) / ray.direction[i], t2 = (b.max[i] - ray.origin[i]) / ray.direction[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            if (enter > 0 && enter <= exit && enter <= hitInfo.distance)
            {
                hitInfo = new RaycastHit { distance = enter, point = ray.origin + ray.direction * enter, transform = b.transform };
            }
        }
        return hitInfo.transform != null;
    }
}
