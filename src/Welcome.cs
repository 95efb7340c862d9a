using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Main screen's panel: Play and Settings. Each setter returns this so calls can be chained.
/// </summary>
public class Welcome : MonoBehaviour
{
    public Button Play;
    public Button Settings;

    private Action _onClick = () => { };
    private Action _settings = () => { };

    private void Start()
    {
        Play.onClick.AddListener(() => Click(_onClick));
        Settings.onClick.AddListener(() => Click(_settings));
    }

    public Welcome SetOnClickAction(Action action)
    {
        _onClick = action;
        return this;
    }

    public Welcome SetSettingsAction(Action action)
    {
        _settings = action;
        return this;
    }

    /// <summary>
    /// The entrance: the panel grows from nothing each time the screen appears.
    /// </summary>
    public void Show()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutSine);
    }

    private static void Click(Action action)
    {
        AudioFxSound.Instance.Play("menu_click");
        action();
    }
}
