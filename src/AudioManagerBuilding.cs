/*
 * Keeps a single persistent audio player, reached through the static Instance, that plays one-shot
 * effects and toggles sound and music. Mute state is kept in the PlayerPrefs keys "Sounds" and
 * "Music" (0 audible, 1 muted). Each toggle shows the caller's icon Image while muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManagerBuilding : MonoBehaviour {

    public static AudioManagerBuilding Instance { set; get; }

    public AudioClip SwingSound;
    public AudioClip NailSound;
    public AudioClip StumpSound;
    public AudioClip RockSound;
    public AudioClip BombSound;
    public AudioClip ExplosionSound;
    public AudioClip BonusSound;
    public AudioClip NoMoneySound;
    public AudioClip PickerMissSound;
    public AudioClip AxeMissSound;

    public AudioSource SoundSource;
    public AudioSource MusicSource;

    /// <summary>
    /// The first copy becomes Instance and survives scene loads. Any later copy destroys its own
    /// GameObject, so only one remains.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }
    }


    public void PlayAudio(AudioClip clip)
    {
        SoundSource.PlayOneShot(clip);
    }

    /// <summary>
    /// Picks one clip at random from a non-empty array. Random.Range with int bounds never returns
    /// the array length.
    /// </summary>
    public void PlayAudio(AudioClip[] clips)
    {
        int index = Random.Range(0, clips.Length);
        SoundSource.PlayOneShot(clips[index]);
    }

    public void StopAudio()
    {
        SoundSource.Stop();
    }

    public void Sound(Image currentImage)
    {
        // A missing key reads as 0, so the first press mutes. Any stored value other than 0 or 1
        // makes the press do nothing.
        if (PlayerPrefs.GetInt("Sounds") == 0)
        {
            PlayerPrefs.SetInt("Sounds", 1);
            SoundSource.mute = true;
            currentImage.enabled = true;
        }
        else if (PlayerPrefs.GetInt("Sounds") == 1)
        {
            PlayerPrefs.SetInt("Sounds", 0);
            SoundSource.mute = false;
            currentImage.enabled = false;
        }
    }

    public void Music(Image currentImage)
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            MusicSource.mute = true;
            currentImage.enabled = true;
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            PlayerPrefs.SetInt("Music", 0);
            MusicSource.mute = false;
            currentImage.enabled = false;
        }
    }
}
