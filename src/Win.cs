/*
 * As soon as the result scene object wakes, calls show_Inter_Ad on the current Android activity.
 */
using UnityEngine;

public class Win : MonoBehaviour
{
    void Awake()
    {
        CallShowAds();
    }

    public void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }
}
