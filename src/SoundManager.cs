/*
 * Holds the music source and a music state. Awake publishes the instance, and IsMusicOff reads the
 * saved "MusicOff" flag, where only 1 means off and a missing key means on. PlayMusic sets the
 * clip and loop before starting playback.
 */
using UnityEngine;

namespace SgLib
{
    public class SoundManager : MonoBehaviour
    {
        public enum MusicStates
        {
            On,
            Off
        }

        public static SoundManager Instance;
        public AudioClip background;
        public AudioSource musicSource;
        public MusicStates MusicState = MusicStates.On;

        void Awake()
        {
            Instance = this;
        }

        public bool IsMusicOff()
        {
            return PlayerPrefs.GetInt("MusicOff", 0) == 1;
        }

        public void PlayMusic(AudioClip clip, bool loop)
        {
            musicSource.clip = clip;
            musicSource.loop = loop;
            musicSource.Play();
        }
    }
}
