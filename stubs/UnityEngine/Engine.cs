// Stand-in for Unity's frame loop, time, input and attributes: fixed 0.02 s frames, scenes built by host code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static List<GameObject> objects = new List<GameObject>();
    internal static string active, loading;

    public static void Enter(GameObject obj)
    {
        objects.Add(obj);
        foreach (Transform child in obj.transform.children)
        {
            Enter(child.gameObject);
        }
    }

    public static void Frame()
    {
        if (loading != null)
        {
            objects.Clear();
            active = loading;
            loading = null;
            scenes[active]();
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                Call(b, "Awake");
            }
        }
        MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            Call(b, "Start");
        }
        foreach (MonoBehaviour b in behaviours)
        {
            Call(b, "Update");
        }
        foreach (Rigidbody2D r in Object.FindObjectsOfType<Rigidbody2D>())
        {
            // Unlike Unity, motion here is only velocity times the scaled step after every Update:
            // no gravity, drag or turning from angularVelocity.
            r.transform.position += (Vector3)(r.velocity * Time.deltaTime);
        }
    }

    internal static void Call(MonoBehaviour b, string method, object value = null)
    {
        try
        {
            b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(b, value == null ? null : new[] { value });
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
        }
    }
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime => 0.02f * timeScale;
}

public enum KeyCode
{
    RightArrow, LeftArrow, Return
}

public static class Input
{
    public static HashSet<KeyCode> held = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key) => held.Contains(key);
}

public static class Random
{
    private static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);

    /// <summary>
    /// Excludes max, while Unity's float Range can return it.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}

public class SerializeField : Attribute
{
}

public class HideInInspector : Attribute
{
}
