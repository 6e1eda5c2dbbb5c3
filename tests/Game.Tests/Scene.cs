// Test helper: a fresh engine for each test, with saved preferences in a file of its own, and
// small builders for the objects a scene would hold.
using System;
using System.IO;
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

    public void Dispose()
    {
        if (File.Exists(PlayerPrefs.FilePath)) File.Delete(PlayerPrefs.FilePath);
        Engine.Reset();
    }

    /// <summary>An active object, optionally under a parent, with the given components.</summary>
    protected static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        foreach (var t in components) go.AddComponent(t);
        return go;
    }
}
