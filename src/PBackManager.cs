/*
 * Loads the scene named Main when its back button handler is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PBackManager : MonoBehaviour {

	public void OnBackBtnClick() {
        SceneManager.LoadScene("Main");
    }
}
