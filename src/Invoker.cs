/*
 * Runs a call after some real seconds, so it fires while Time.timeScale is 0. The coroutines run on
 * one Invoker object made on first use in the current scene; a scene change drops pending calls.
 */
using System.Collections;
using UnityEngine;

public class Invoker : MonoBehaviour
{
    static Invoker instance;

    public static void InvokeDelayed(Invokable func, float delaySeconds)
    {
        if (instance == null)
        {
            instance = new GameObject("Invoker").AddComponent<Invoker>();
        }
        instance.StartCoroutine(Run(func, delaySeconds));
    }

    static IEnumerator Run(Invokable func, float delaySeconds)
    {
        yield return new WaitForSecondsRealtime(delaySeconds);
        func();
    }
}
