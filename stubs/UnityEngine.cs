// Stands in for Unity: the members the scripts call, and Engine, a frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum KeyCode { A, D }
public enum ForceMode { Impulse }
public enum Quaternion { identity }

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
}

public class Object
{
    public string name;
    /// <summary>
    /// Removes the object from the scene list at once, where Unity destroys it after the current
    /// Update loop.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
    {
        // Only the name, tag and component types are copied, and components start with default
        // fields, unlike Unity, which clones their values.
        var obj = new GameObject(original.gameObject.name, original.gameObject.components.Select(c => c.GetType())) { tag = original.tag };
        obj.transform.position = position;
        return obj.GetComponent<T>();
    }
}

public class GameObject : Object
{
    public List<Component> components;
    public string tag = "Untagged";
    public bool activeSelf = true, started;

    public GameObject(string name, params IEnumerable<Type> types)
    {
        this.name = name;
        components = types.Prepend(typeof(Transform)).Distinct().Select(type => (Component)Activator.CreateInstance(type)).ToList();
        components.ForEach(c => c.gameObject = this);
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public bool isActiveAndEnabled => gameObject.activeSelf;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position, localScale = new(1, 1, 1);
}

public class Collider : Component
{
    public bool isTrigger;
}

public record Collision(Collider collider);

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
    /// <summary>
    /// The mode is ignored and the force is added straight to velocity, which matches Unity's
    /// Impulse only for a body of mass 1.
    /// </summary>
    public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z);
}

public class Camera : Component
{
    /// <summary>
    /// Returns the first Camera in the scene; Unity instead looks for one tagged MainCamera.
    /// </summary>
    public static Camera main => Engine.All<Camera>().First();
}

public class AnimationClip : Object
{
    public bool legacy;
}

public class Animation : Component
{
    Dictionary<string, AnimationClip> clips = new();
    public AnimationClip playing;
    public void AddClip(AnimationClip clip, string name) => clips[name] = clip;
    public void Play(string name) => playing = clips[name];
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public record WaitForSeconds(float seconds);

public static class Time
{
    /// <summary>
    /// A fixed 0.02 s per Step, where Unity's value varies by frame.
    /// </summary>
    public const float deltaTime = 0.02f;
}

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.keys.Except(Engine.lastKeys).Contains(key);
    public static bool GetKeyUp(KeyCode key) => Engine.lastKeys.Except(Engine.keys).Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Kept in memory only, so values last for the process, unlike Unity, which saves them across
    /// runs.
    /// </summary>
    static Dictionary<string, float> prefs = new();
    public static float GetFloat(string key, float defaultValue) => prefs.GetValueOrDefault(key, defaultValue);
    public static void SetFloat(string key, float value) => prefs[key] = value;
}

public static class Engine
{
    public static (string name, Action build)[] scenes;
    public static int next, scene;
    public static bool quit;
    public static List<GameObject> objects = new();
    public static HashSet<KeyCode> keys = new(), lastKeys = new();
    static float time;
    static List<(IEnumerator routine, float at)> routines = new();
    static HashSet<(Collider, Collider)> touching = new();

    public static IEnumerable<T> All<T>() => objects.Select(o => o.GetComponent<T>()).Where(c => c != null);

    public static void Step()
    {
        if (next >= 0)
        {
            objects.Clear();
            routines.Clear();
            scenes[scene = next].build();
            next = -1;
        }
        var fresh = objects.Where(o => o.activeSelf && !o.started).ToList();
        fresh.ForEach(o => o.started = true);
        Send(fresh, "Awake");
        Send(fresh, "Start");
        Send(objects, "FixedUpdate");
        Physics();
        Send(objects, "Update");
        var due = routines.FindAll(r => r.at <= time);
        routines.RemoveAll(due.Contains);
        due.ForEach(r => Resume(r.routine));
        Send(objects, "LateUpdate");
        time += Time.deltaTime;
        lastKeys = new(keys);
    }

    public static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((routine, time + ((WaitForSeconds)routine.Current).seconds));
    }

    static void Send(IEnumerable<GameObject> targets, string message, params object[] args)
    {
        foreach (var component in targets.Where(o => o.activeSelf && o.started).SelectMany(o => o.components).ToList())
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
    }

    static bool Touch(Collider a, Collider b)
    {
        Vector3 p = a.transform.position, q = b.transform.position, s = (a.transform.localScale + b.transform.localScale) * 0.5f;
        return Math.Abs(p.x - q.x) <= s.x && Math.Abs(p.y - q.y) <= s.y && Math.Abs(p.z - q.z) <= s.z;
    }

    static void Physics()
    {
        var boxes = All<Collider>().ToList();
        foreach (var box in boxes)
            if (box.GetComponent<Rigidbody>() is { isKinematic: false } body)
            {
                if (!boxes.Any(ground => ground.GetComponent<Rigidbody>() == null && Touch(box, ground)))
                    body.velocity.y -= 9.81f * Time.deltaTime;
                box.transform.position += body.velocity * Time.deltaTime;
            }
        var now = (from a in boxes from b in boxes where a != b && (a.GetComponent<Rigidbody>() ?? b.GetComponent<Rigidbody>()) != null && Touch(a, b) select (a, b)).ToHashSet();
        foreach (var (a, b) in now.Except(touching))
            Send(new[] { a.gameObject }, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", a.isTrigger || b.isTrigger ? b : new Collision(b));
        touching = now;
    }
}
