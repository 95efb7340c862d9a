/*
 * Asks the player to confirm leaving. Confirm instantiates the prefab under the scene canvas and
 * stores the callback. Start fills the localized texts on the instance's first frame. Either
 * button or the back key goes through BtnClicked, which reports the choice once, hides the dialog
 * and destroys it after 0.5 s.
 */
using System;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.utils;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmExitDialogCtrl : MonoBehaviour, IDialogController, IHardBtnBack
{
    public Action<bool> Callback;

    private void Show()
    {
        var anim = GetComponent<Animator>();
        anim.SetTrigger("Show");
    }

    private void Hide()
    {
        var anim = GetComponent<Animator>();
        anim.SetTrigger("Hide");
    }

    public void BtnClicked(bool okPressed)
    {
        // Clearing the callback after the call means a second click before destruction does not
        // report again.
        if (Callback != null)
        {
            Callback(okPressed);
            Callback = null;
        }
        Hide();
        Destroy(this.gameObject, 0.5f);

    }

    // Use this for initialization
    void Start()
    {
        var langManager = SmartLocalization.LanguageManager.Instance;
        Text textComp = transform.FindChild("Dialog/Text").GetComponent<Text>();
        textComp.text = langManager.GetTextValue("dialog.exitconfirm.text");
        Text cancelText = transform.FindChild("Dialog/Button Cancel/Text").GetComponent<Text>();
        cancelText.text = langManager.GetTextValue("dialog.confirm.buttons.cancel");
    }

    public static void Confirm(Action<bool> callback)
    {
        GameObject dlg = Instantiate(HashPrefab.Instance.get("Prefabs/Dialog/Confirm Exit Dialog")) as GameObject;
        dlg.transform.SetParent(SceneController.Instance.Canvas.transform, false);
        ConfirmExitDialogCtrl ctrl = dlg.GetComponent<ConfirmExitDialogCtrl>();
        // No texts are set here; Start fills them later, once Unity runs the new object.
        ctrl.Callback = callback;
        AudioFxSound.Instance.Play("Tank_Masters_11_1");
    }

    public void onHardBtnBack()
    {
        BtnClicked(false);
    }
}
