// The tests' host: it plays the part of Unity's scenes, building the objects a scene would hold
// with the fields the scripts read, stepping frames and delivering clicks and contacts.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class H
{
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

    /// <summary>A fresh engine: no objects, no settings, no recorded calls, no scene builders.</summary>
    public static void Fresh()
    {
        Engine.Reset();
        Engine.Quiet = true;
        scenes.Clear();
        SceneManager.sceneLoaded += (s, m) => { if (scenes.TryGetValue(s.name, out var build)) build(); };
    }

    /// <summary>What the host builds when the named scene loads.</summary>
    public static void Scene(string name, Action build) => scenes[name] = build;

    /// <summary>Starts the game on a scene and steps one frame, so that Start has run.</summary>
    public static void Start(string scene)
    {
        Engine.Start(scene);
        Engine.Step();
    }

    public static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>The main camera object with the given scripts, named and tagged as the scenes hold it.</summary>
    public static GameObject MainCamera()
    {
        var cam = Obj("Main Camera", null, "MainCamera");
        cam.AddComponent<Camera>();
        return cam;
    }

    public static string ActiveScene => SceneManager.GetActiveScene().name;

    public static int Asked(string method, params object[] args) => AndroidJavaObject.Count(method, args);
}
