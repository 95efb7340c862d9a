/*
 * Plays background music from the AudioSource on the same GameObject, starting it in Start only
 * when the music setting is on. Instance finds the scene object named AudioFxMusic on first use
 * and caches it.
 */
using ru.cyvomex.tanks.datahelpers;
using UnityEngine;

namespace ru.cyvomex.tanks.audio
{
    public class AudioFxMusic : MonoBehaviour
    {

        public void play()
        {
            this.AudioSource.Play();
        }

        public void stop()
        {
            this.AudioSource.Stop();
        }

        public AudioSource AudioSource
        {
            get
            {
                // The component is looked up once and then reused; Unity's null check also
                // triggers a new lookup if the cached source was destroyed.
                if (this._audioSource == null)
                {
                    _audioSource = GetComponent<AudioSource>();
                }
                return this._audioSource;
            }
        }



        private AudioSource _audioSource;

        // Статический объект AudioFxMusic
        static AudioFxMusic _instance = null;

        public static AudioFxMusic Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GameObject.Find("AudioFxMusic").GetComponent<AudioFxMusic>();
                }
                return _instance;
            }
        }

        private void Start()
        {
            if (GameSetting.Instance.IsMusic)
            {
                this.play();
            }
        }
    }
}
