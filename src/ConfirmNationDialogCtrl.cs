/*
 * Confirms unlocking a nation, either by paying or for free once enough elements are opened.
 * ConfirmPurhcase instantiates the prefab, stores the callback and fills it from the ItemType and
 * the GameData counters. Only one of the Free and Cancel buttons is shown. The callback gets (ok,
 * false) from BtnClicked or the back key, and (true, true) from the Free button. Each path clears
 * it, hides the dialog and destroys it after 0.5 s.
 */
using System;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.datahelpers;
using ru.cyvomex.tanks.utils;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmNationDialogCtrl : MonoBehaviour, IDialogController, IHardBtnBack
{
    public Action<bool, bool> Callback;

    public void SetItemData(ItemType type)
    {
        var langManager = SmartLocalization.LanguageManager.Instance;
        Image icon = transform.FindChild("Dialog/Caption/Image").GetComponent<Image>();
        Text caption = transform.FindChild("Dialog/Caption/Name").GetComponent<Text>();
        Text desc = transform.FindChild("Dialog/Panel/Description").GetComponent<Text>();
        Text freeInfo = transform.FindChild("Dialog/Panel/Note").GetComponent<Text>();

        caption.text = langManager.GetTextValue(String.Format("dialog.confirm.{0}.text", (int)type));
        icon.sprite = type.GetIcon();
        caption.text = type.GetCaption();
        // The description is a format string; {0} receives the number of elements needed for a
        // free nation.
        desc.text = String.Format(type.GetDescription(), GameData.Instance.RequiredElementsForFreeNation);
        // Progress note: {0} is the number of opened elements and {1} is the number required, for
        // example 3 and 5.
        freeInfo.text = String.Format(langManager.GetTextValue("nations.need.elements"), GameData.Instance.OpenedElements, GameData.Instance.RequiredElementsForFreeNation);

        SetOkBtnText(type.GetCost());
        transform.FindChild("Dialog/Button Free/Text").GetComponent<Text>().text = langManager.GetTextValue("dialog.confirm.buttons.free");
        transform.FindChild("Dialog/Button Cancel/Text").GetComponent<Text>().text = langManager.GetTextValue("dialog.confirm.buttons.cancel");

        // With 4 opened and 5 required, Cancel is shown and Free is hidden. With 5 of 5, Free
        // takes Cancel's place, so exactly one of the two is active.
        if (GameData.Instance.OpenedElements < GameData.Instance.RequiredElementsForFreeNation)
        {
            transform.FindChild("Dialog/Button Free").gameObject.SetActive(false);
            transform.FindChild("Dialog/Button Cancel").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("Dialog/Button Free").gameObject.SetActive(true);
            transform.FindChild("Dialog/Button Cancel").gameObject.SetActive(false);
        }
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
            // The second argument false marks a normal (paid or cancelled) outcome.
            Callback(okPressed, false);
            Callback = null;
        }
        Hide();
        Destroy(this.gameObject, 0.5f);
    }

    public void BtnGetFreeClicked()
    {
        if (Callback != null)
        {
            // The second argument true tells the caller the nation was taken for free.
            Callback(true, true);
            Callback = null;
        }
        Hide();
        Destroy(this.gameObject, 0.5f);
    }

    public static void ConfirmPurhcase(ItemType itemType, Action<bool, bool> callback)
    {
        var dlg = (GameObject)Instantiate(HashPrefab.Instance.get("Prefabs/Dialog/Confirm Nation Dialog"));
        dlg.transform.SetParent(SceneController.Instance.Canvas.transform, false);
        var ctrl = dlg.GetComponent<ConfirmNationDialogCtrl>();
        ctrl.Callback = callback;
        ctrl.SetItemData(itemType);
        AudioFxSound.Instance.Play("Tank_Masters_11_1");
    }

    #region IHardBtnBack Member

    /// <summary>
    /// The back key counts as Cancel, even when the Cancel button is hidden.
    /// </summary>
    public void onHardBtnBack()
    {
        BtnClicked(false);
    }

    #endregion
}
