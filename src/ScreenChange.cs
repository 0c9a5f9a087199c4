/*
 * Sets the CanvasScaler's match mode at startup by comparing the screen's aspect ratio with a
 * 1080x1920 reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenChange : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        float tmpMatchWidth = 1080f;
        float tmpMatchHeight = 1920f;

        float nowWidth = 0;
        float nowHeight = 0;

        float nowCorrect = 0;

        nowWidth = Screen.width;
        nowHeight = Screen.height;

        float tmpCondition = tmpMatchWidth / tmpMatchHeight;
        float nowCondition = nowWidth / nowHeight;


        // For a 1080x2400 screen, 0.45 < 0.5625 gives 1.25, so the canvas matches width. A
        // 1920x1080 screen leaves the value at 0, so it matches height.
        if (nowCondition < tmpCondition)
        {
            nowCorrect = tmpCondition / nowCondition;
        }

        CanvasScaler tmpCanvasScaler = transform.GetComponent<CanvasScaler>();


        if (nowCorrect == 0)
        {
            tmpCanvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            tmpCanvasScaler.matchWidthOrHeight = 0;
        }
    }
}
