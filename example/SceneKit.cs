using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// What the Unity editor would do while building a scene: objects, components, placeholder assets, and
/// a plain object of its type for each UI element or asset a script reads and the scene leaves empty.
/// </summary>
public static class SceneKit
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>A child object holding a component of T, with its empty fields filled.</summary>
    public static T Sub<T>(Transform parent, string name, bool active = true) where T : Component
    {
        var c = Obj(name, parent).AddComponent<T>();
        Fill(c);
        c.gameObject.SetActive(active);
        return c;
    }

    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    public static Sprite SpriteNamed(string name)
    {
        var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.one * 0.5f);
        sprite.name = name;
        return sprite;
    }

    public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }

    public static AnimationClip AnimClip(string name, float length, bool loop = false, params (float time, string method)[] events)
    {
        var clip = new AnimationClip { name = name, length = length, loop = loop };
        foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.method });
        return clip;
    }

    /// <summary>
    /// Fills every empty serialized field of an engine type: a child object (inactive for a plain
    /// GameObject) for a UI element or component, a blank placeholder for an asset. Fields of the game's
    /// own types are wired by the scene itself.
    /// </summary>
    public static void Fill(Component c)
    {
        for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                var type = f.FieldType;
                if ((type.Namespace ?? "").StartsWith("UnityEngine") && typeof(UnityEventBase).IsAssignableFrom(type) && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(type));
                if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || !(type.Namespace ?? "").StartsWith("UnityEngine")) continue;
                if ((UnityEngine.Object)f.GetValue(c) != null) continue;
                f.SetValue(c, Placeholder(type, f.Name, c.transform));
            }
    }

    static UnityEngine.Object Placeholder(Type type, string name, Transform parent)
    {
        if (type == typeof(GameObject)) return Obj(name, parent, false);
        if (type == typeof(Transform) || type == typeof(RectTransform)) return Obj(name, parent).transform;
        if (type == typeof(Sprite)) return SpriteNamed(name);
        if (type == typeof(AudioClip)) return Clip(name);
        if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1);
        if (type == typeof(Material)) return new Material();
        if (typeof(Component).IsAssignableFrom(type))
        {
            var go = Obj(name, parent);
            var component = go.AddComponent(type == typeof(Renderer) ? typeof(MeshRenderer) : type);
            if (component is AudioSource source) source.playOnAwake = false;
            return component;
        }
        return null;
    }

    /// <summary>A UI child with a Text of this content.</summary>
    public static UnityEngine.UI.Text Label(Transform parent, string name, string text)
    {
        var label = Obj(name, parent).AddComponent<UnityEngine.UI.Text>();
        label.text = text;
        return label;
    }

    public static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }
}
