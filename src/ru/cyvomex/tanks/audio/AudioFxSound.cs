/*
 * Plays short sound effects by name from Resources/Audio/Sound through a growing pool of
 * AudioSources, each on a child of this object. Clips are cached after their first successful
 * load, and each play takes the first idle source or adds a new one, so overlapping sounds do not
 * cut each other off. Nothing plays while the sound setting is off.
 */
using ru.cyvomex.tanks.datahelpers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ru.cyvomex.tanks.audio
{

    public class AudioFxSound : MonoBehaviour
    {

        private Dictionary<string, AudioClip> hashClip = new Dictionary<string, AudioClip>();

        AudioClip get(string clip)
        {
            // Only clips that load are cached, so a missing name is searched in Resources again on
            // each call and returns null.
            if (!this.hashClip.ContainsKey(clip))
            {
                AudioClip audioClip = Resources.Load<AudioClip>("Audio/Sound/" + clip);
                if (audioClip != null)
                {
                    this.hashClip.Add(clip, audioClip);
                }
                return audioClip;
            }
            else
            {
                return this.hashClip[clip];
            }
        }

        private List<AudioSource> _poolAudioSource = new List<AudioSource>();

        /// <summary>
        /// Returns the first source that is not playing and creates a new one when all are busy;
        /// for example, with two sources both playing, a third is added and returned.
        /// </summary>
        public AudioSource AudioSource
        {
            get
            {
                foreach (AudioSource source in this._poolAudioSource)
                {
                    if (!source.isPlaying)
                    {
                        return source;
                    }
                }
                return this.incrementAudioSource();
            }
        }

        // Статический объект AudioFxSound
        static AudioFxSound _instance = null;
        public static AudioFxSound Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GameObject.Find("PoolAudioFxSound").GetComponent<AudioFxSound>();
                }
                return _instance;
            }
        }

        void Start()
        {
            this.incrementAudioSource();
        }

        /// <summary>
        /// Each new source gets its own child object at volume 0.25 and stays in the pool for the
        /// life of this component.
        /// </summary>
        AudioSource incrementAudioSource()
        {
            GameObject gameObjectTmp = new GameObject("AudioFxSound");
            gameObjectTmp.transform.parent = transform;
            AudioSource source = gameObjectTmp.AddComponent<AudioSource>();
            source.volume = 0.25f;
            this._poolAudioSource.Add(source);
            return source;
        }

        #region call
        public void PlayRandomClips(string clip1, string clip2=null, string clip3=null)
        {
            if (!GameSetting.Instance.IsSound)
            {
                return;
            }
            List<string> list = new List<string>();
            list.Add(clip1);
            if (clip2 != null)
                list.Add(clip2);
            if (clip3 != null)
                list.Add(clip3);
            // Random.Range with ints excludes the upper bound, so with two clips the index is 0 or
            // 1.
            string chosenClip = list[Random.Range(0, list.Count)];
            this.Play(chosenClip);
        }

        public void Play(string clip)
        {
            if (!GameSetting.Instance.IsSound)
            {
                return;
            }
            // Both reads return the same source, because assigning the clip does not start it.
            this.AudioSource.clip = get(clip);
            this.AudioSource.Play();
        }

        public void PlayDelayed(string clipName, float delay)
        {
            StartCoroutine(playDelayed(clipName, delay));
        }

        /// <summary>
        /// The sound setting is checked when the delay ends, not when the sound is scheduled.
        /// </summary>
        IEnumerator playDelayed(string clipName, float delay)
        {
            Debug.Log("Wait for delay");
            yield return new WaitForSeconds(delay);
            this.Play(clipName);
            Debug.Log("Played with delay");
        }
        #endregion
    }
}
