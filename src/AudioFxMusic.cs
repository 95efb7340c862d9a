/*
 * Plays background music from a sibling AudioSource once the application reports it is ready, but
 * only when the music setting is on. Other code reaches it through a singleton that is found by
 * object name and then cached.
 */
using UnityEngine;

public class AudioFxMusic : MonoBehaviour
{
    private AudioSource _audioSource;

    private void Awake()
    {
        AppDelegate.OnApplicationReady += OnApplicationReady;
    }

    /// <summary>
    /// Unsubscribing stops the static event from calling into a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        AppDelegate.OnApplicationReady -= OnApplicationReady;
    }

    private void OnApplicationReady()
    {
        if (Game.Settings.Music) Play();
    }

    public AudioSource AudioSource
    {
        get { return _audioSource ?? (_audioSource = GetComponent<AudioSource>()); }
    }

    public void Play()
    {
        AudioSource.Play();
    }

    public void Stop()
    {
        AudioSource.Stop();
    }

    private static AudioFxMusic _instance;

    public static AudioFxMusic Instance
    {
        get { return _instance ?? (_instance = GameObject.Find("AudioFxMusic").GetComponent<AudioFxMusic>()); }
    }
}
