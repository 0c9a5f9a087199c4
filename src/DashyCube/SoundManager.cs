/*
 * DashyCube's sounds: music on one AudioSource, sounds on another (both made in Awake).
 */
using UnityEngine;

namespace DashyCube
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance { get; private set; }
        public AudioClip background, gameOver, powerUp;
        public AudioSource music, sound;

        /// <summary>
        /// Both sources are added to this object here. music and sound exist only once Awake has
        /// run, and setting the public fields swaps in other sources.
        /// </summary>
        void Awake()
        {
            Instance = this;
            music = gameObject.AddComponent<AudioSource>();
            sound = gameObject.AddComponent<AudioSource>();
        }

        public void PlayMusic(AudioClip clip, bool loop)
        {
            music.clip = clip;
            music.loop = loop;
            music.Play();
        }

        public void StopMusic()
        {
            music.Stop();
        }

        /// <summary>
        /// volume is set on the shared sound source before either branch, so it also changes a clip
        /// already playing there. A one-shot ignores loop and keeps the source's clip. The other
        /// branch replaces and restarts whatever that source was playing.
        /// </summary>
        public void PlaySound(AudioClip clip, bool loop, bool oneShot, float volume)
        {
            sound.volume = volume;
            if (oneShot)
                sound.PlayOneShot(clip);
            else
            {
                sound.clip = clip;
                sound.loop = loop;
                sound.Play();
            }
        }
    }
}
