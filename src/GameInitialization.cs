/*
 * Boots the game: Awake sets up locale, frame rate, touch input, DOTween and the Facebook SDK, and
 * keeps this object alive across scene loads. Start then runs a coroutine that waits for
 * UpdateChecker's UpdateGameData to finish before it loads the scene at build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameInitialization : MonoBehaviour
{
    IEnumerator StartLoading()
    {
        UpdateChecker updateChecker = GameObject.Find("/UpdateChecker").GetComponent<UpdateChecker>();
        yield return StartCoroutine(updateChecker.UpdateGameData());

        SceneManager.LoadSceneAsync(1);
    }

	void Awake ()
    {
        UtilLocale.init();
        DontDestroyOnLoad(this);
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = false;

        // DOTween is set up with recycling on, safe mode on and only errors logged, with room for
        // 200 tweens and 10 sequences.
        DOTween.Init(true, true, LogBehaviour.ErrorsOnly).SetCapacity(200, 10);

        if (!FB.IsInitialized)
        {
            FB.Init();
        }
        else
        {
            FB.ActivateApp();
        }
    }
	
	// Use this for initialization
	void Start ()
    {
        StartCoroutine(StartLoading());
        StoreManager storeManager = StoreManager.Instance;
    }

    private void OnInitComplete()
    {
        if (AccessToken.CurrentAccessToken != null)
        {
            Debug.Log(AccessToken.CurrentAccessToken.ToString());
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.LogFormat("Success Response: OnHideUnity Called {0}\n", isGameShown);
    }
}
