using System;
using System.Collections.Generic;
using Facebook.Unity;
using com.playGenesis.VkUnityPlugin;
using UnityEngine;

/// <summary>
/// Signs the player in to and out of VK and Facebook, and tells whether he is signed in.
/// </summary>
public static class SocialService
{
    /// <summary>
    /// Calls success once the network reports the player signed in; a failed or cancelled sign-in calls nothing.
    /// </summary>
    public static void Auth(SocialNetwork network, Action success)
    {
        if (network == SocialNetwork.Vk)
        {
            Action loggedIn = null;
            loggedIn = () => {
                VkApi.VkApiInstance.LoggedIn -= loggedIn;
                success();
            };
            VkApi.VkApiInstance.LoggedIn += loggedIn;
            VkApi.VkApiInstance.Login();
            return;
        }

        InitDelegate login = () => FB.LogInWithReadPermissions(
            new List<string> {"email", "public_profile", "user_friends"},
            result => {
                if (FB.IsLoggedIn)
                {
                    success();
                }
                else
                {
                    Debug.Log("Facebook sign-in failed: " + result.Error);
                }
            });
        if (FB.IsInitialized)
        {
            login();
        }
        else
        {
            FB.Init(login);
        }
    }

    public static bool IsLoggedIn(SocialNetwork network)
    {
        return network == SocialNetwork.Vk ? VkApi.VkApiInstance.IsUserLoggedIn : FB.IsLoggedIn;
    }

    public static void Logout(SocialNetwork network)
    {
        if (network == SocialNetwork.Vk)
        {
            VkApi.VkApiInstance.Logout();
        }
        else
        {
            FB.LogOut();
        }
    }
}
