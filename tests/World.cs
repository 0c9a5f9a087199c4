/*
 * Shared test ground: the stand-in engine is one world, so tests run one at a time, each on a
 * fresh world with the scene objects the test builds as the scene would hold them.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World
{
    protected World()
    {
        Engine.Reset();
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
