/*
 * Provides VK and Facebook share buttons. A click on either button calls OnSelected with the
 * matching SocialNetwork value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Share : MonoBehaviour
{
    /// <summary>
    /// The default is an empty lambda, so a click before SetSelectedAction is called does not hit a
    /// null delegate.
    /// </summary>
    public Action<SocialNetwork> OnSelected = _ => { };
    public Button Vk, Fb;

    public bool IsVk
    {
        set { Vk.interactable = value; }
    }

    public bool IsFb
    {
        set { Fb.interactable = value; }
    }

    public void Awake()
    {
        if (Vk != null)
        {
            // The lambda reads OnSelected when the click happens, so a delegate set after Awake
            // still receives clicks.
            Vk.onClick.AddListener(() => { OnSelected.Invoke(SocialNetwork.Vk); });
        }
        if (Fb != null)
        {
            Fb.onClick.AddListener(() => { OnSelected.Invoke(SocialNetwork.Fb); });
        }
    }

    public Share SetSelectedAction(Action<SocialNetwork> action)
    {
        OnSelected = action;
        return this;
    }
}
