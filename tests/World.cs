/*
 * Shared test ground: the stand-in engine is one world, so tests run one at a time, each on a
 * fresh world with the scene objects the test builds as the scene would hold them. A test fails on
 * an exception the engine logs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World : IDisposable
{
    readonly List<string> exceptions = new List<string>();

    protected World()
    {
        Engine.Reset();
        Application.logMessageReceived += Logged;
    }

    void Logged(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception) exceptions.Add(condition);
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= Logged;
        Assert.Empty(exceptions);
    }

    // The object named "Main Camera", tagged MainCamera, as every scene holds it.
    protected static GameObject MainCamera(params Type[] components)
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.SetActive(false);
        camera.AddComponent<Camera>();
        foreach (var type in components) camera.AddComponent(type);
        camera.SetActive(true);
        return camera;
    }

    // Loads a scene as the engine would, at the next frame.
    protected static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Tick(0.02f);
    }
}
