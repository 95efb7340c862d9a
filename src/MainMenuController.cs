/*
 * Enables or disables every active child Button of the menu together. It also starts a Facebook
 * login with read permissions when the player is not yet logged in, and routes the login result to
 * ShareDialogCtrlNew.HandleResult.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class MainMenuController : MonoBehaviour
{
    public void OnHide()
    {
        // GetComponentsInChildren without includeInactive returns only Buttons on active objects,
        // including this object's own; Buttons on inactive objects keep their state.
        Button[] buttons = GetComponentsInChildren<Button>();
        foreach (Button button in buttons)
        {
            button.interactable = false;
        }
    }

    public void OnShow()
    {
        Button[] buttons = GetComponentsInChildren<Button>();
        foreach (Button button in buttons)
        {
            button.interactable = true;
        }
    }

    private void onFbLogin()
    {
        if (!FB.IsLoggedIn)
        {
            return;
        }

        AccessToken fbToken = AccessToken.CurrentAccessToken;
        Debug.Log("UserId: " + fbToken.UserId);
    }


    /// <summary>
    /// Static, so the delegate is built once and then shared by every instance of the menu.
    /// </summary>
    private static FacebookDelegate<ILoginResult> onFbLoginDelegate;
    public void OnClickConnectFacebook() {
        List<string> permissionsForAds = new List<string>() {"public_profile", "email", "user_friends", "publish_actions" };

        if (!FB.IsLoggedIn) {
            var permissions = new List<string>() { "email", "public_profile", "user_friends" };
            if (onFbLoginDelegate == null) {
                onFbLoginDelegate = new FacebookDelegate<ILoginResult>(ShareDialogCtrlNew.HandleResult);
            }
            FB.LogInWithReadPermissions(permissions, onFbLoginDelegate);
        } else {
            Debug.Log("Already logged to Facebook");
        }
    }
}
