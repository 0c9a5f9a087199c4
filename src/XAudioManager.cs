/*
 * Keeps a music player alive across scene loads, exposes the latest one as Instance, and plays or
 * stops it at start according to SoundManager.soundon.
 */
using UnityEngine;

public class XAudioManager : MonoBehaviour {
    public static XAudioManager Instance;

    private AudioSource audiosource;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        audiosource = GetComponent<AudioSource>();


    }

    void Start()
    {

        if (SoundManager.soundon)
        {
            audiosource.Play();
        }
        else
        {
            audiosource.Stop();
        }
    }

}
