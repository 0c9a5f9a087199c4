/*
 * The snake game's sounds, on the object "AudioController" with an AudioSource: the looping
 * background track bgm4, the countdown timerSound, and the effects _Sound that PlayerMovment plays.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController instance;
    public AudioClip[] _Sound;
    public AudioClip bgm4;
    public AudioClip timerSound;
    AudioSource source;

    void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();
    }

    public void PlayBgm4()
    {
        source.clip = bgm4;
        source.loop = true;
        source.Play();
    }

    /// <summary> The countdown replaces the track until StopTimerSound brings the track back. </summary>
    public void PlayTimerSound()
    {
        source.clip = timerSound;
        source.Play();
    }

    public void StopTimerSound()
    {
        PlayBgm4();
    }
}
