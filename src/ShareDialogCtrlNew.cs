/*
 * A dialog with VK and FB buttons that works in two modes. With neither ShareElement nor
 * ShareAchievement set, as after plain Create, each button toggles login for its service and a
 * Status child shows whether the user is logged in. When it is created with an element or an
 * achievement, the status marks are hidden and each button shares that target, then closes the
 * dialog. Awake sets the marks from the current login state, and the share overloads hide them
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.playGenesis.VkUnityPlugin.VkApi;
using ru.cyvomex.tanks;
using Facebook.Unity;
using ru.cyvomex.tanks.achievement;
using ru.cyvomex.tanks.audio;

public class ShareDialogCtrlNew : MonoBehaviour, IDialogController, IHardBtnBack
{
    public Element ShareElement;
    public Achievement ShareAchievement;

    private void updateVkBtn()
    {
        GameObject status = transform.FindChild("Panel/Button VK/Status").gameObject;
        status.SetActive(VkApi.VkApiInstance.IsUserLoggedIn);
    }

    private void updateFbBtn()
    {
        GameObject status = transform.FindChild("Panel/Button FB/Status").gameObject;
        status.SetActive(FB.IsLoggedIn);
    }

    public void BtnVk()
    {
        AudioFxSound.Instance.Play("menu_click");

        // Neither target set means the dialog is in login-toggle mode.
        if (ShareElement == null && ShareAchievement == null)
        {
            // toogle auth
            if (VkApi.VkApiInstance.IsUserLoggedIn)
            {
                Social.Instance.VkRemoveAuth();
                updateVkBtn();
            }
            else
            {
                // The status mark is refreshed inside VkAuth's callback, when that callback runs.
                Social.Instance.VkAuth(() =>
                {
                    updateVkBtn();
                    VkApi.VkApiInstance.LoggedIn -= updateVkBtn;
                });
            }
        }
        else
        {
            // In share mode, it shares at once when logged in, or from VkAuth's callback
            // otherwise. BtnClose runs right away in both cases.
            if (!VkApi.VkApiInstance.IsUserLoggedIn)
            {
                Social.Instance.VkAuth(() =>
                {
                    VkShare();
                });
            }
            else
            {
                VkShare();
            }

            BtnClose();
        }

    }

    private void VkShare()
    {
        // The element takes precedence when both targets are set.
        if (ShareElement != null)
        {
            Social.Instance.VkShareElement(ShareElement);
        }
        else if (ShareAchievement != null)
        {
            Social.Instance.VkShareAchievement(ShareAchievement);
        }
    }

    public void BtnFb()
    {
        AudioFxSound.Instance.Play("menu_click");

        // Nothing happens until the FB SDK is initialized, and that includes toggling login.
        if (!FB.IsInitialized)
        {
            return;
        }

        if (ShareElement == null && ShareAchievement == null)
        {
            // toogle auth
            if (FB.IsLoggedIn)
            {
                FB.LogOut();
                // The status mark is refreshed one second later through Invoke by method name.
                Invoke("updateFbBtn", 1);
            }
            else
            {
                // Requests these read permissions. The result is logged, and the status mark is
                // refreshed only if the login succeeded.
                var permissions = new List<string> { "email", "public_profile", "user_friends" };
                FB.LogInWithReadPermissions(permissions, result =>
                {
                    HandleResult(result);
                    if (FB.IsLoggedIn)
                    {
                        updateFbBtn();
                    }
                });
            }
        }
        else
        {
            // No login check is made here. The element takes precedence; otherwise the achievement
            // is shared.
            if (ShareElement != null)
            {
                Social.Instance.FacebookShareElement(ShareElement);
            }
            else
            {
                Social.Instance.FacebookShareAchievement(ShareAchievement);
            }
            BtnClose();
        }
    }

    /// <summary>
    /// Logs one message, chosen by the first case that matches: a null result, a non-empty Error,
    /// Cancelled, a non-empty RawResult, or else an empty response. It only writes to the log.
    /// </summary>
    public static void HandleResult(IResult result)
    {
        if (result == null)
        {
            Debug.Log("[FB] Result: Null Response\n");
            return;
        }

        if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("[FB] Error - Check log for details\n" +
                "[FB] Error Response:\n" + result.Error);
        }
        else if (result.Cancelled)
        {
            Debug.Log("[FB] Cancelled - Check log for details\n" +
                "[FB] Cancelled Response:\n" + result.RawResult);
        }
        else if (!String.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("[FB] Success - Check log for details\n" +
                "[FB] Success Response:\n" + result.RawResult);
        }
        else
        {
            Debug.Log("[FB] Empty Response\n");
        }
    }

    public void BtnClose()
    {
        GetComponent<Animator>().SetTrigger("Hide");
        // The 0.6 s delay lets the Hide animation play before the object is removed.
        Destroy(gameObject, 0.6f);
    }

    /// <summary>
    /// Hides both status marks. Share mode uses this because login state is not shown there.
    /// </summary>
    public void DisableAllChecks()
    {
        transform.FindChild("Panel/Button FB/Status").gameObject.SetActive(false);
        transform.FindChild("Panel/Button VK/Status").gameObject.SetActive(false);
    }

    private void Awake()
    {
        // Awake runs during Instantiate inside Create, so the share overloads set their target and
        // hide these marks only after this runs.
        updateVkBtn();
        updateFbBtn();
    }

    public static ShareDialogCtrlNew Create()
    {
        // The prefab is loaded from Resources on every call. SetParent with false keeps its local
        // layout relative to the canvas.
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Dialog/Share Dialog");
        GameObject go = Instantiate(prefab);

        go.transform.SetParent(SceneController.Instance.Canvas.transform, false);
        
        ShareDialogCtrlNew ctrl = go.GetComponent<ShareDialogCtrlNew>();
        
        return ctrl;
    }

    public static ShareDialogCtrlNew Create(Element element)
    {
        ShareDialogCtrlNew ctrl = Create();
        ctrl.ShareElement = element;
        ctrl.DisableAllChecks();
        return ctrl;
    }

    public static ShareDialogCtrlNew Create(Achievement achievement)
    {
        ShareDialogCtrlNew ctrl = Create();
        ctrl.ShareAchievement = achievement;
        ctrl.DisableAllChecks();
        return ctrl;
    }

    public void onHardBtnBack()
    {
        BtnClose();
    }
}
