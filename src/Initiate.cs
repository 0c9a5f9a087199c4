/*
 * Scene change with a fade: Fade covers the screen with a full-screen image that turns to the
 * given colour over the given seconds, then loads the scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Initiate : MonoBehaviour
{
    public static void Fade(string scene, Color col, float time)
    {
        GameObject fader = new GameObject("Fader");
        fader.AddComponent<Initiate>().StartCoroutine(FadeOut(fader.AddComponent<Image>(), scene, col, time));
    }

    static IEnumerator FadeOut(Image image, string scene, Color col, float time)
    {
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            image.color = new Color(col.r, col.g, col.b, t / time);
            yield return null;
        }
        image.color = col;
        SceneManager.LoadScene(scene);
    }
}
