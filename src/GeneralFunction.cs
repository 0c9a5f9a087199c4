/*
 * On the object "GeneralFunction": shows GlobalValue.Apple on appleText, at start and on UpdateApple.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralFunction : MonoBehaviour
{
    public Text appleText;

    void Start()
    {
        UpdateApple();
    }

    public void UpdateApple()
    {
        appleText.text = GlobalValue.Apple.ToString();
    }
}
