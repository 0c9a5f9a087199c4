/*
 * On the first click or touch, fades the sprite out over one second and then destroys its parent,
 * or the object itself when it has no parent; Done stops later clicks from starting the coroutine
 * again.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class destroyAfterTime : MonoBehaviour
{
    bool Done;

    IEnumerator DE()
    {
        GetComponent<SpriteRenderer>().DOFade(0, 1);
        yield return new WaitForSecondsRealtime(1f);
        if (transform.parent == null)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(transform.parent.gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !Done)
        {
            Done = true;
            StartCoroutine("DE");
        }
    }
}
