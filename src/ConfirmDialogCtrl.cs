/*
 * Shows a purchase confirmation dialog for one item. ConfirmPurhcase instantiates the prefab under
 * the scene canvas, stores the caller's callback, fills the texts and icon from the ItemType and
 * plays a sound. The OK button, the Cancel button and the hardware back key all end in BtnClicked.
 * BtnClicked invokes the callback once with the OK flag and false, then starts the Hide animation
 * and destroys the dialog half a second later.
 */
using System;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.utils;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialogCtrl : MonoBehaviour, IDialogController, IHardBtnBack
{
    /// <summary>
    /// Called at most once per dialog, as (okPressed, false). It is cleared after the call, so
    /// further clicks during the 0.5 s hide do nothing.
    /// </summary>
    public Action<bool, bool> Callback;

    public void SetItemData(ItemType type)
    {
        var langManager = SmartLocalization.LanguageManager.Instance;
        Text textComp = transform.FindChild("Dialog/Text").GetComponent<Text>();
        Image icon = transform.FindChild("Dialog/Panel/Image").GetComponent<Image>();
        Text caption = transform.FindChild("Dialog/Panel/Name").GetComponent<Text>();
        Text desc = transform.FindChild("Dialog/Panel/Description").GetComponent<Text>();

        // The prompt key comes from the enum's numeric value; for example, value 3 gives
        // "dialog.confirm.3.text".
        textComp.text = langManager.GetTextValue(String.Format("dialog.confirm.{0}.text", (int)type));
        icon.sprite = type.GetIcon();
        Debug.Log("type.GetIcon(): " + type.GetIcon());
        caption.text = type.GetCaption();
        desc.text = type.GetDescription();
        // The OK button shows the item's cost string instead of a fixed label.
        SetOkBtnText(type.GetCost());
        transform.FindChild("Dialog/Button Cancel/Text").GetComponent<Text>().text = langManager.GetTextValue("dialog.confirm.buttons.cancel");
    }

    public void SetOkBtnText(string text)
    {
        Text buttonText = transform.FindChild("Dialog/Button Ok/Text").GetComponent<Text>();
        buttonText.text = text;
    }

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
        if (Callback != null)
        {
            Callback(okPressed, false);
            Callback = null;
        }
        Hide();
        // The object lives 0.5 s after the Hide trigger, which gives the animation time before
        // removal.
        Destroy(this.gameObject, 0.5f);

    }


    public static void ConfirmPurhcase(ItemType itemType, Action<bool, bool> callback)
    {
        var dlg = Instantiate(HashPrefab.Instance.get("Prefabs/Dialog/Confirm Dialog")) as GameObject;
        dlg.transform.SetParent(SceneController.Instance.Canvas.transform, false);
        var ctrl = dlg.GetComponent<ConfirmDialogCtrl>();
        // The callback is stored before the dialog is filled, so it is in place as soon as the
        // instance is configured.
        ctrl.Callback = callback;
        ctrl.SetItemData(itemType);
        AudioFxSound.Instance.Play("Tank_Masters_11_1");
    }


    #region IHardBtnBack implements

    public void onHardBtnBack()
    {
        // The back key counts as Cancel.
        BtnClicked(false);
    }

    #endregion
}
