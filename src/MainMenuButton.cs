using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    private void OnMouseDown()
    {
        SceneManager.LoadScene("buddyMenu");

    }

    // Update is called once per frame
    void Update()
    {

    }
}
