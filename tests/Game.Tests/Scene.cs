// Test helper: a fresh engine for each test, with saved preferences in a file of its own, and
// small builders for the objects a scene would hold.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable
{
    protected Scene()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    }

    /// <summary>Set by a test whose job throws on purpose; any other exception in a script fails the test.</summary>
    protected bool errorsExpected;

    public void Dispose()
    {
        if (File.Exists(PlayerPrefs.FilePath)) File.Delete(PlayerPrefs.FilePath);
        var errors = Engine.Errors.ToArray();
        Engine.Reset();
        if (!errorsExpected) Assert.Empty(errors);
    }

    /// <summary>An active object, optionally under a parent, with the given components.</summary>
    protected static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    static readonly Type[] Kit = { typeof(UISprite), typeof(UILabel), typeof(BoxCollider2D), typeof(SpriteRenderer),
        typeof(Animator), typeof(AudioSource), typeof(TweenColor), typeof(TweenScale), typeof(TweenPosition), typeof(TweenRotation) };

    /// <summary>An object with the parts a UI object of the scene may carry; its tweens wait disabled.</summary>
    protected static GameObject Widget(string name, GameObject parent = null, params Type[] more)
    {
        var go = Make(name, parent, Kit);
        foreach (var t in more) go.AddComponent(t);
        foreach (var t in go.GetComponentsInChildren<UITweener>()) t.enabled = false;
        return go;
    }

    /// <summary>Links each unset public field of the script to a new object named after it (arrays
    /// get `size` of them, named with their index), as the scene's inspector links would.</summary>
    protected static T Wire<T>(T script, int size = 10) where T : Component
    {
        foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            bool array = f.FieldType.IsArray;
            Type type = array ? f.FieldType.GetElementType() : f.FieldType;
            var value = f.GetValue(script);
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || value != null && !(value is Array && ((Array)value).Length == 0)) continue;
            Func<string, object> make = name =>
            {
                if (type == typeof(AudioClip)) return new AudioClip { name = name };
                var go = Widget(name);
                return type == typeof(GameObject) ? go : (object)(go.GetComponent(type) ?? go.AddComponent(type));
            };
            if (!array) { f.SetValue(script, make(f.Name)); continue; }
            var items = Array.CreateInstance(type, size);
            for (int i = 0; i < size; i++) items.SetValue(make(f.Name + i), i);
            f.SetValue(script, items);
        }
        return script;
    }
}
