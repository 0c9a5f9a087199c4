/*
 * Restarts by loading the LXZZ scene again, which reruns each of its scripts' Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class retry : MonoBehaviour {

	public void retryy()
    {
        SceneManager.LoadScene("LXZZ");
    }
	
}
