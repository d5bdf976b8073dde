// Stand-in for the Unity engine's scene and script lifecycle: objects, components, messages,
// coroutines, Invoke timers, time, input and logging. A host builds the scene in code and calls
// Engine.Step() for each fixed step of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<MonoBehaviour> unstarted = new();
    internal static readonly List<Coroutine> routines = new();
    internal static int steps;

    /// <summary>Empties the scene and sets the clock, the input and the records back to the start.</summary>
    public static void Reset()
    {
        objects.Clear();
        unstarted.Clear();
        routines.Clear();
        Physics.contacts.Clear();
        Input.axes.Clear();
        Input.pressed.Clear();
        AkSoundEngine.posted.Clear();
        SceneManagement.SceneManager.loaded.Clear();
        steps = 0;
    }

    public static void Step(bool fixedStep = true)
    {
        // Awake and Start both wait for the first Step in which the object is active, every Awake
        // before any Start; Unity instead calls Awake as soon as the component is added to an
        // active object.
        MonoBehaviour[] starting = unstarted.Where(b => b.gameObject.activeInHierarchy).ToArray();
        unstarted.RemoveAll(starting.Contains);
        foreach (MonoBehaviour b in starting) b.Call("Awake");
        foreach (MonoBehaviour b in starting) b.Call("Start");
        if (fixedStep)
        {
            foreach (GameObject go in objects.ToArray()) go.SendMessage("FixedUpdate");
            Physics.Step();
        }
        foreach (GameObject go in objects.ToArray()) go.SendMessage("Update");
        // Routines advance whether or not their object is still active, while Unity stops an
        // object's coroutines when it is deactivated.
        foreach (Coroutine c in routines.ToArray())
        {
            if (routines.Contains(c) && c.due <= Time.time + 1e-4f) c.Advance();
        }
        Input.pressed.Clear();
        steps++;
    }
}

public class Object
{
    public string name;
}

public class GameObject : Object
{
    readonly List<Component> components = new();
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    /// <summary>Adds the components that [RequireComponent] names first, where missing.</summary>
    public Component AddComponent(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
        {
            if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
        }
        Component c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        if (c is MonoBehaviour b) Engine.unstarted.Add(b);
        return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

    /// <summary>Calls the named method, private or public, on each behaviour of an active object.</summary>
    internal void SendMessage(string message, object argument = null)
    {
        if (!activeInHierarchy) return;
        foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) b.Call(message, argument);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();
    public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    public override string ToString() => gameObject.name + " (" + GetType().FullName + ")";
}

/// <summary>Positions are world positions: moving a parent does not carry its children.</summary>
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Transform parent;

    public Vector3 localEulerAngles => rotation.eulerAngles;
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 up => rotation * Vector3.up;
    public int childCount => Children().Count();
    public Transform GetChild(int index) => Children().ElementAt(index);

    IEnumerable<Transform> Children() => Engine.objects.Select(o => o.transform).Where(t => t.parent == this);
}

public class MonoBehaviour : Component
{
    internal void Call(string name, object argument = null)
    {
        MethodInfo m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
    }

    public static void print(object message) => Debug.Log(message);

    /// <summary>Runs the routine at once up to its first yield; the rest in later steps.</summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine c = new Coroutine { routine = routine };
        Engine.routines.Add(c);
        c.Advance();
        return c;
    }

    public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);
    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Timer(methodName, time, repeatRate));

    IEnumerator Timer(string methodName, float delay, float repeatRate)
    {
        for (float wait = delay; wait >= 0; wait = repeatRate)
        {
            yield return new WaitForSeconds(wait);
            Call(methodName);
        }
    }
}

public sealed class Coroutine
{
    internal IEnumerator routine;
    internal float due;

    internal void Advance()
    {
        if (!routine.MoveNext()) Engine.routines.Remove(this);
        else due = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime);
    }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public readonly Type type;

    public RequireComponent(Type type) { this.type = type; }
}

public static class Time
{
    /// <summary>
    /// Time moves by exactly 0.02 s per Step, and deltaTime stays 0.02 even in Update, where Unity
    /// gives the length of the frame.
    /// </summary>
    public static float time => Engine.steps / 50f;
    public static float deltaTime => 0.02f;
}

/// <summary>Fed by a host: an axis holds its value until changed; a button pressed is down for one step.</summary>
public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<string> pressed = new();

    /// <summary>
    /// Always zero here, unlike Unity, which reports the pointer's screen position.
    /// </summary>
    public static Vector3 mousePosition => Vector3.zero;
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

public static class Gizmos
{
    public static Color color;
    public static void DrawSphere(Vector3 center, float radius) { }
}
