/*
 * The splash scene: LoadingManager asks the platform for the UI type through Service and, 3 s later,
 * loads the hub the platform chose.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests : World
{
    [Theory]
    [InlineData("1", "MainUI")]
    [InlineData("2", "MainUI2")]
    public void LoadsTheHubOfTheUITypeThreeSecondsLater(string uiType, string hub)
    {
        AndroidActivity.UIType = uiType;
        var camera = MainCamera(typeof(Service));
        var loading = new GameObject("LoadingManager");
        loading.SetActive(false);
        loading.AddComponent<LoadingManager>().service = camera.GetComponent<Service>();
        loading.SetActive(true);

        Assert.Contains("get_UI_Type", AndroidActivity.Calls);
        Engine.Run(2.9f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal(hub, SceneManager.GetActiveScene().name);
    }
}
