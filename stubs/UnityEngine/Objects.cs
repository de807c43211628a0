// Stand-in for Unity's objects: no drawing, sound, gravity or collisions; the host says what touches what.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() => Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray();

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
    {
        GameObject copy = Clone(original.gameObject);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.Enter(copy);
        foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>())
        {
            Engine.Call(b, "Awake");
        }
        return copy.GetComponent<T>();
    }

    private static GameObject Clone(GameObject original)
    {
        GameObject copy = new GameObject { tag = original.tag };
        copy.transform.position = original.transform.position;
        foreach (Component c in original.components)
        {
            Component n = copy.AddComponent(c.GetType());
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    // Fields below Component are copied as they are, lists into new lists of the
                    // same items; unlike Unity, references into the original's hierarchy are not
                    // retargeted to the copy.
                    f.SetValue(n, v is IList ? Activator.CreateInstance(v.GetType(), v) : v);
                }
            }
        }
        foreach (Transform child in original.transform.children)
        {
            Clone(child.gameObject).transform.SetParent(copy.transform);
        }
        return copy;
    }

    /// <summary>
    /// Removal is immediate, while Unity destroys at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        Engine.objects.Remove(obj);
        foreach (Transform child in obj.transform.children)
        {
            Destroy(child.gameObject);
        }
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    public List<Component> components = new List<Component>();

    public GameObject(params Type[] types)
    {
        transform = new Transform { gameObject = this };
        foreach (Type t in types)
        {
            AddComponent(t);
        }
    }

    public Component AddComponent(Type type)
    {
        Component c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public bool TryGetComponent<T>(out T component)
    {
        component = GetComponent<T>();
        return component != null;
    }

    public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

    /// <summary>
    /// A method that no behaviour has is silently skipped; Unity's default logs an error.
    /// </summary>
    public void SendMessage(string method, object value)
    {
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
        {
            Engine.Call(b, method, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
}

public class Transform : Component
{
    public Quaternion rotation;
    public List<Transform> children = new List<Transform>();
    private Vector3 world_position;

    public Vector3 position
    {
        get => world_position;
        set
        {
            foreach (Transform child in children)
            {
                child.position += value - world_position;
            }
            world_position = value;
        }
    }

    public Vector3 up
    {
        get => new Vector3(-MathF.Sin(rotation.angle), MathF.Cos(rotation.angle), 0);
        set => rotation = new Quaternion(MathF.Atan2(-value.x, value.y));
    }

    public Vector3 InverseTransformDirection(Vector3 d)
    {
        float cos = MathF.Cos(rotation.angle), sin = MathF.Sin(rotation.angle);
        return new Vector3(d.x * cos + d.y * sin, d.y * cos - d.x * sin, d.z);
    }

    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class MonoBehaviour : Component
{
    internal bool started;
}

public enum ForceMode2D
{
    Force, Impulse
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float angularVelocity;

    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += force * Step(mode);

    public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) => angularVelocity += torque * Step(mode);

    private static float Step(ForceMode2D mode) => mode == ForceMode2D.Impulse ? 1 : 0.02f;
}

public class Collision2D
{
    public GameObject gameObject;
}

public class Collider2D : Component
{
}

public class SpriteRenderer : Component
{
    public Color color = new Color(1, 1, 1);
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public AudioClip played;

    public void Play() => played = clip;
}
