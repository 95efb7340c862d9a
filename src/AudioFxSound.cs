/*
 * Plays short sound effects by id when the sound setting is on. Each clip is loaded asynchronously
 * from Resources on its first use and cached by id, so later plays of the same id skip the load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioFxSound : MonoBehaviour
{
    private static AudioFxSound _instance;
    public AudioSource AudioSource;

    private readonly Dictionary<string, AudioClip> _hashClip = new Dictionary<string, AudioClip>();

    public static AudioFxSound Instance
    {
        get { return _instance ?? (_instance = GameObject.Find("AudioFxSound").GetComponent<AudioFxSound>()); }
    }

    private void Start()
    {
        // When no AudioSource was assigned beforehand, a new one is added at volume 0.25.
        if (AudioSource == null)
            AudioSource = CreateAudioSource();
    }

    private AudioSource CreateAudioSource()
    {
        var source = gameObject.AddComponent<AudioSource>();
        source.volume = 0.25f;
        return source;
    }

    public void PlayRandomClips(params string[] clips)
    {
        if (!Game.Settings.Sound) return;
        Play(clips.PickRandom());
    }

    public void Play(string clipId)
    {
        if (!Game.Settings.Sound) return;
        StartCoroutine(AsyncPlay(clipId));
    }

    private IEnumerator AsyncPlay(string clipId)
    {
        AudioClip audioClip;
        // A failed load caches null, so a missing clip is not loaded again and later plays of that
        // id do nothing.
        if (!_hashClip.TryGetValue(clipId, out audioClip))
        {
            var request = Resources.LoadAsync<AudioClip>(Documents.SoundsUrl(clipId));
            yield return request;
            audioClip = (AudioClip)request.asset;
            _hashClip[clipId] = audioClip;
        }

        if (audioClip == null) yield break;
        AudioSource.PlayOneShot(audioClip);
    }
}
