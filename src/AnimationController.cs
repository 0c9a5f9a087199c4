/*
 * Plays the shop panel's animator triggers and, while enabled, answers ShopManager.DownAnimation.
 * Closing also hides the listed objects or removes the Shop-tagged object after 0.5.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public static System.Action ChangeMiniTool;

    public Animator PanelAnim;
    public GameObject[] DownObjects;


    void OnEnable()
    {
        ShopManager.DownAnimation += DownAnim;
    }

    void OnDisable()
    {
        ShopManager.DownAnimation -= DownAnim;
    }

    public void UpAnim(string animName)
    {
        PanelAnim.SetTrigger(animName);
    }

    public void DownAnim(string animName)
    {
        PanelAnim.SetTrigger(animName);
        Invoke("CloseDownObjects", 0.5f);
    }

    public void DownAnim()
    {
        // Raises ChangeMiniTool before triggering Down, then destroys the Shop-tagged object after
        // 0.5.
        ChangeMiniTool();
        PanelAnim.SetTrigger("Down");
        Destroy(GameObject.FindGameObjectWithTag("Shop"), 0.5f);
    }

    void CloseDownObjects()
    {
        foreach (var _object in DownObjects)
        {
            if (_object.activeInHierarchy)
            {
                _object.SetActive(false);
            }
        }
    }
}
