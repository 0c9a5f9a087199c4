/*
 * Pulses the scale forever: down to 0.9 over 0.3 s, back to 1 over 0.2 s, then the coroutine
 * restarts itself.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class LogoBehaviour : MonoBehaviour {
    // Start is called before the first frame update
    void Start()
    {
       StartCoroutine("grow"); 
    }

   IEnumerator grow()
    {
        transform.DOScale(0.9f, 0.3f);
        yield return new WaitForSecondsRealtime(.3f);
        transform.DOScale(1, 0.2f);
        yield return new WaitForSecondsRealtime(.2f);
        StartCoroutine("grow");
    }
}
