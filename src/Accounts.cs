/*
 * Keeps two toggles in step with social login state. Each toggle's change dispatches a login or
 * logout action for its network through Flux.Main, and UpdateData sets both toggles from
 * SocialService, once at Start and again whenever it is called.
 */
using System;
using UnityEngine;

public class Accounts : MonoBehaviour {
    public ToggleBehaviour VkButton;
    public ToggleBehaviour FbButton;

    protected void Awake() {
        VkButton.OnChange = OnChanged(SocialNetwork.Vk);
        FbButton.OnChange = OnChanged(SocialNetwork.Fb);
    }

    protected void Start() {
        UpdateData();
    }

    /// <summary>
    /// Each call captures its own network value, so the two toggles get separate handlers.
    /// </summary>
    private static Action<bool> OnChanged(SocialNetwork social) {
        return changed => {
            if (changed) {
                Flux.Main.Dispatch(new SocialActions.Login {Network = social});
            } else {
                Flux.Main.Dispatch(new SocialActions.Logout {Network = social});
            }
        };
    }


    public void UpdateData() {
        VkButton.IsOn = SocialService.IsLoggedIn(SocialNetwork.Vk);
        FbButton.IsOn = SocialService.IsLoggedIn(SocialNetwork.Fb);
    }
}
