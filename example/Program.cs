/*
 * The start: plays the host's part. It builds the splash scene in code, runs frames until the
 * LoadingManager loads the hub, builds the hub scene, shows the coins and presses the Building button.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static MainUI hub;

    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "MainUI") hub = BuildHub();
        };

        var camera = MainCamera();
        var loading = new GameObject("LoadingManager");
        loading.SetActive(false);
        loading.AddComponent<LoadingManager>().service = camera.GetComponent<Service>();
        loading.SetActive(true);

        while (hub == null && Time.time < 10f) Engine.Tick(0.02f);
        Engine.Tick(0.02f);
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Coins shown: " + hub.CoinShowText.text + " / " + hub.CoinPanText.text);

        hub.BuildingClickDown();
        Engine.Tick(0.02f);
        Console.WriteLine("Building button loads: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Platform calls: " + string.Join(", ", AndroidActivity.Calls));
    }

    static GameObject MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<Service>();
        return camera;
    }

    // The hub scene as it holds MainUI: on the main camera, with its two coin texts, coin button and lock.
    static MainUI BuildHub()
    {
        var camera = MainCamera();
        camera.SetActive(false);
        var ui = camera.AddComponent<MainUI>();
        ui.CoinShowText = new GameObject("CoinShowText").AddComponent<Text>();
        ui.CoinPanText = new GameObject("CoinPanText").AddComponent<Text>();
        ui.CoinPanBtn = new GameObject("CoinPanBtn");
        ui.Game5Lock = new GameObject("Game5Lock");
        camera.SetActive(true);
        return ui;
    }
}
