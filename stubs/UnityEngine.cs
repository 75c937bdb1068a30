// Stand-in for the Unity engine: only the members that src/ and the example call, and a frame
// loop (Engine) that runs the scene in Unity's order. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeFieldAttribute : Attribute { }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class SpaceAttribute : Attribute { }

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 right => new Vector3(1, 0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }

    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion
{
    System.Numerics.Quaternion q;

    public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };

    public static Quaternion Euler(float x, float y, float z)
    {
        const float toRadians = MathF.PI / 180;
        return new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * toRadians, x * toRadians, z * toRadians) };
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

    public static Vector3 operator *(Quaternion rotation, Vector3 v)
    {
        var r = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), rotation.q);
        return new Vector3(r.X, r.Y, r.Z);
    }
}

public static class Mathf
{
    /// <summary>
    /// Math.Clamp throws when min is above max, where Unity's Mathf.Clamp returns a value without
    /// throwing.
    /// </summary>
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.05 s, or 20 frames a second, where Unity measures each frame.
    /// </summary>
    public static float deltaTime => 0.05f;
    public static int frameCount { get; internal set; }
    public static float time => frameCount * deltaTime;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class Object
{
    public string name;

    public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = original.Copy();
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.Scene.Add(this);
    }

    public Transform transform => (Transform)components[0];

    public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(o => o.name == name);

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    internal GameObject Copy()
    {
        var copy = new GameObject(name) { tag = tag };
        copy.transform.position = transform.position;
        copy.components.AddRange(components.Skip(1).Select(c => c.CopyTo(copy)));
        foreach (Transform child in transform.children)
            child.gameObject.Copy().transform.parent = copy.transform;
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

    internal Component CopyTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Transform : Component
{
    /// <summary>
    /// A plain world position: moving a parent does not move its children here, unlike in Unity.
    /// </summary>
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Quaternion localRotation = Quaternion.identity;
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    public Transform parent
    {
        get => parentTransform;
        // Setting null throws here, where Unity detaches the child; the old parent also keeps the
        // child in its children list.
        set { parentTransform = value; value.children.Add(this); }
    }

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => StartRoutine(routine, null);

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        StartRoutine(Repeat(methodName, time, repeatRate), methodName);

    public void CancelInvoke(string methodName) =>
        Engine.routines.RemoveAll(r => r.owner == this && r.invoke == methodName);

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            Send(methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }

    void StartRoutine(IEnumerator steps, string invoke)
    {
        var routine = new Routine { owner = this, steps = steps, invoke = invoke };
        Engine.routines.Add(routine);
        routine.Resume();
    }

    // Unity finds its messages (Start, Update...) by name, private ones too.
    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class WaitForSeconds
{
    public readonly float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

class Routine
{
    public MonoBehaviour owner;
    public IEnumerator steps;
    public string invoke;
    public float at;

    public void Resume()
    {
        // Every value a routine yields must be a WaitForSeconds here; Unity also accepts null,
        // which waits one frame, but this cast fails on it.
        if (steps.MoveNext())
            at = Time.time + ((WaitForSeconds)steps.Current).seconds;
        else
            Engine.routines.Remove(this);
    }
}

// A sphere of radius around transform.position.
public class Collider : Component
{
    public bool isTrigger;
    public float radius = 0.5f;
}

// Moves over a flat floor at y = 0 and stops on it.
public class CharacterController : Collider
{
    public bool isGrounded;

    public void Move(Vector3 motion)
    {
        Vector3 position = transform.position + motion;
        isGrounded = position.y <= 0;
        position.y = Math.Max(position.y, 0);
        transform.position = position;
    }
}

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public bool GetBool(string name) => bools.GetValueOrDefault(name);

    public void SetBool(string name, bool value)
    {
        if (GetBool(name) != value)
            Console.WriteLine($"{gameObject.name}: {name} = {value}");
        bools[name] = value;
    }
}

public class AudioSource : Component
{
    public bool isPlaying;

    public void Play()
    {
        Console.WriteLine($"{gameObject.name}: play");
        // isPlaying stays true until something sets it back, where Unity clears it when the clip
        // ends.
        isPlaying = true;
    }
}

public class Camera : Component { }

public enum KeyCode { W, A, S, D, Space, LeftShift, R, Escape }

public static class Input
{
    // Set by the host.
    public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
    public static float mouseX, mouseY;
    internal static HashSet<KeyCode> last = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetKeyDown(KeyCode key) => GetKey(key) && !last.Contains(key);

    public static bool GetButton(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space);

    /// <summary>
    /// The keyboard axes jump straight to -1, 0 or 1 here, where Unity smooths them over time by
    /// default.
    /// </summary>
    public static float GetAxis(string axisName) => axisName switch
    {
        "Horizontal" => Axis(KeyCode.A, KeyCode.D),
        "Vertical" => Axis(KeyCode.S, KeyCode.W),
        "Mouse X" => mouseX,
        "Mouse Y" => mouseY,
        _ => 0
    };

    static float Axis(KeyCode negative, KeyCode positive) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public static class Application
{
    public static event Action quitting;

    public static void Quit() => quitting?.Invoke();
}

// Stand-in only: the scene, the level builders by name, and one frame in Unity's order.
public static class Engine
{
    public static readonly List<GameObject> Scene = new List<GameObject>();
    public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
    internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
    internal static readonly List<Routine> routines = new List<Routine>();
    internal static string levelToLoad;
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    public static void Frame()
    {
        // Start runs on disabled scripts too, unlike Unity, which waits until the script is
        // enabled.
        foreach (MonoBehaviour script in Scene.ToList().SelectMany(Scripts).Where(s => !s.started))
        {
            script.started = true;
            script.Send("Start");
        }
        foreach (MonoBehaviour script in Scene.ToList().SelectMany(Scripts).Where(s => s.enabled))
            script.Send("Update");
        foreach (Routine routine in routines.Where(r => r.at <= Time.time + 0.001f).ToList())
            routine.Resume();
        Triggers();
        foreach (GameObject obj in destroyed)
            Remove(obj);
        destroyed.Clear();
        if (levelToLoad != null)
        {
            Scene.ToList().ForEach(Remove);
            Levels[levelToLoad]();
            levelToLoad = null;
        }
        Input.last = Input.held.ToHashSet();
        Time.frameCount++;
    }

    // Takes the object and its children out of the scene; a prefab is kept out this way.
    public static void Remove(GameObject obj)
    {
        Scene.Remove(obj);
        routines.RemoveAll(r => r.owner.gameObject == obj);
        foreach (Transform child in obj.transform.children)
            Remove(child.gameObject);
    }

    static List<MonoBehaviour> Scripts(GameObject obj) => obj.components.OfType<MonoBehaviour>().ToList();

    static void Triggers()
    {
        var colliders = Scene.SelectMany(o => o.components.OfType<Collider>()).ToList();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
                if ((colliders[i].isTrigger || colliders[j].isTrigger) && Overlap(colliders[i], colliders[j]))
                    now.Add((colliders[i], colliders[j]));
        foreach (var pair in now.Except(touching))
            Send("OnTriggerEnter", pair);
        foreach (var pair in touching.Except(now))
            Send("OnTriggerExit", pair);
        touching = now;
    }

    static bool Overlap(Collider a, Collider b) =>
        Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;

    static void Send(string message, (Collider a, Collider b) pair)
    {
        Scripts(pair.a.gameObject).ForEach(s => s.Send(message, pair.b));
        Scripts(pair.b.gameObject).ForEach(s => s.Send(message, pair.a));
    }
}
