using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene and builds its few objects as a level would.</summary>
public abstract class Level
{
    protected static readonly Material on = new Material(), off = new Material();

    protected Level()
    {
        Engine.Reset();
        LayerMask.names[8] = "Floor";
    }

    /// <summary>An object holding the others, then T, and unless trigger is null a 1x1x1 box.</summary>
    protected static T Make<T>(float x, float y, float z, bool? trigger, params Type[] others) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.position = new Vector3(x, y, z);
        if (trigger != null) go.AddComponent<BoxCollider>().isTrigger = trigger.Value;
        foreach (Type t in others) go.AddComponent(t);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>A player with its sprite child, standing on a Floor-layer floor whose top is at y = 0.</summary>
    protected static PlayerController Player(float x, float y)
    {
        BoxCollider floor = Make<BoxCollider>(x, -0.5f, 0, false);
        floor.size = new Vector3(40, 1, 40);
        floor.gameObject.layer = 8;
        PlayerController p = Make<PlayerController>(x, y, 0, false);
        p.gameObject.tag = "Player";
        p.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        Make<Animator>(x, y, 0, null, typeof(SpriteRenderer)).transform.parent = p.transform;
        p.spawnPoint = Make<Transform>(-5, 0.5f, 0, null);
        p.walkSpeed = 3;
        p.jumpForce = 250;
        return p;
    }

    /// <summary>A circuit cube that shows its own state, on a body that gravity leaves alone.</summary>
    protected static CircuitCube Cube(float x, float y, float z, int state)
    {
        CircuitCube c = Body(x, y, z, "CubeCircuit").gameObject.AddComponent<CircuitCube>();
        c.gameObject.AddComponent<Renderer>();
        c.cube = c.gameObject;
        c.onMaterial = on;
        c.offMaterial = off;
        c.state = state;
        return c;
    }

    /// <summary>A tagged body with a box, that gravity leaves alone.</summary>
    protected static Rigidbody Body(float x, float y, float z, string tag)
    {
        Rigidbody body = Make<Rigidbody>(x, y, z, false);
        body.gameObject.tag = tag;
        body.useGravity = false;
        return body;
    }

    protected static void Steps(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step();
    }
}
