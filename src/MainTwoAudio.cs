/*
 * Each frame, disables this object's AudioSource while MainManager.soundisClose is true and
 * enables it otherwise.
 */
using UnityEngine;

public class MainTwoAudio : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (MainManager.soundisClose)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
        else { gameObject.GetComponent<AudioSource>().enabled = true; }
      
    }
}
