/*
 * Asks the service for scene data in Awake, then after three seconds loads MainUI2 or MainUI
 * according to GlobalValue.UITpyeAppear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    public Service service;


    private void Awake()
    {
        service.GetChangeScene();
    }

    void Start()
    {
        StartCoroutine(changescene());
    }


    IEnumerator changescene()
    {
        yield return new WaitForSeconds(3f);
        // Values other than 1 or 2 load nothing.
        if (GlobalValue.UITpyeAppear == 2)
        {
            SceneManager.LoadScene("MainUI2");
        }
        else if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("MainUI");
        }
    }



}
