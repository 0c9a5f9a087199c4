/*
 * Fade snaps the sprite to scale 0.2 at full opacity, then grows it to 1.3 over 0.5 s while it
 * fades out over 0.55 s, and deactivates it when the growth ends.
 */
using UnityEngine;
using DG.Tweening;
public class CircleCol : MonoBehaviour
{
    public void Fade()
    {
        transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        GetComponent<SpriteRenderer>().DOFade(1, 0);
        transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).OnComplete(Deact);
        GetComponent<SpriteRenderer>().DOFade(0, 0.55f);
    }
    void Deact()
    {

        gameObject.SetActive(false);
    }
}
