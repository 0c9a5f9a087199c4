/*
 * Loads a scene chosen by GlobalValue.UITpyeAppear: 1 loads MainUI and 2 loads LXZZ. Any other
 * value does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class lxzzBack : MonoBehaviour {
	public void Back () {
        if(GlobalValue.UITpyeAppear==1)
        SceneManager.LoadScene("MainUI");
        else  if (GlobalValue.UITpyeAppear == 2)
            SceneManager.LoadScene("LXZZ");
    }
	

}
