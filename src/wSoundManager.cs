/*
 * Back button: destroys the object named AudioManager, then loads the MainUI scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DashyCube;

public class wSoundManager : MonoBehaviour
{
    public Service_SuperDog service;
    public void OnBackBtnClick()
    {
        Destroy(GameObject.Find("AudioManager"));
        SceneManager.LoadScene("MainUI");
    }
}
