/*
 * Sound holds one clip's settings; in Awake, AudioManager adds an AudioSource for each Sound on
 * its own object, and it plays or stops them by name. The first instance's object is kept across
 * scene loads. Array.Find returns null for an unknown name, so PlaySound and StopSound then throw.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;
    [Range(0f, 1f)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;
    public bool loop;
}


public class AudioManager : MonoBehaviour
{
    public static AudioManager _instance;
    public Sound[] sounds;


    void Awake()
    {

        if (_instance)
        {
            DestroyImmediate(this);
            return;
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }

        foreach (var s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;


        }
    }


    public void PlaySound(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }

    public void StopSound(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Stop();
    }
}
