/*
 * Shows a dialog announcing a newly unlocked nation. ShowDialog creates the dialog prefab under
 * the scene canvas and fills in the header, nation name, nation image and button label through
 * SetNation, then plays a sound; None returns at once without creating anything. The OK button or
 * the hardware back button starts the Hide animation and destroys the dialog half a second later.
 */
using System;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.datahelpers;
using ru.cyvomex.tanks.utils;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class NewNationCtrl : MonoBehaviour, IDialogController, IHardBtnBack {
    private void SetNation(UNLOCKABLE_NATIONS nation) {
        var languageMgr = LanguageManager.Instance;
        // These child paths must match the dialog prefab's hierarchy.
        var mainText = transform.FindChild("Dialog/Text").GetComponent<Text>();
        var nationText = transform.FindChild("Dialog/Panel/Name").GetComponent<Text>();
        var nationImage = transform.FindChild("Dialog/Panel/Image").GetComponent<Image>();

        mainText.text = languageMgr.GetTextValue("dialog.newnation.header");
        nationText.text = getName(nation);
        nationImage.sprite = getSprite(nation);
        transform.FindChild("Dialog/Button Cancel/Text").GetComponent<Text>().text =
            languageMgr.GetTextValue("screen.game.button.ok");
    }

    /// <summary>
    /// None, or any other value, returns null, so the image gets no sprite.
    /// </summary>
    private Sprite getSprite(UNLOCKABLE_NATIONS nation) {
        Sprite res = null;
        switch (nation) {
            case UNLOCKABLE_NATIONS.Germany:
                res = Resources.Load<Sprite>("Images/Nations/nation_germany");
                break;
            case UNLOCKABLE_NATIONS.USA:
                res = Resources.Load<Sprite>("Images/Nations/nation_usa");
                break;
        }
        return res;
    }

    /// <summary>
    /// The keys use the same numeric nation ids as the nations menu: 878 for Germany and 251 for
    /// USA. If there is no key or the localized text is empty, an empty string is returned instead
    /// of null.
    /// </summary>
    private string getName(UNLOCKABLE_NATIONS nation) {
        var languageMgr = LanguageManager.Instance;
        string result = null;
        string key = null;
        switch (nation) {
            case UNLOCKABLE_NATIONS.Germany: key = "nation.878.name"; break;
            case UNLOCKABLE_NATIONS.USA: key = "nation.251.name"; break;
        }
        if (!String.IsNullOrEmpty(key))
            result = languageMgr.GetTextValue(key);
        if (!String.IsNullOrEmpty(result))
            return result;
        return String.Empty;
    }

    private void Show() {
        var animator = GetComponent<Animator>();
        animator.SetTrigger("Show");
    }

    private void Hide() {
        var animator = GetComponent<Animator>();
        animator.SetTrigger("Hide");
    }

    public void OkClicked() {
        Hide();

        // The half-second delay lets the Hide animation play before the object is removed.
        Destroy(gameObject, 0.5f);
    }

    public static void ShowDialog(UNLOCKABLE_NATIONS nation) {
        if (nation == UNLOCKABLE_NATIONS.None)
            return;

        var go = Instantiate(HashPrefab.Instance.get("Prefabs/Dialog/New Nation Dialog")) as GameObject;
        // Passing false keeps the prefab's local layout instead of its world position when it is
        // placed under the canvas.
        go.transform.SetParent(SceneController.Instance.Canvas.transform, false);

        var ctrl = go.GetComponent<NewNationCtrl>();
        ctrl.SetNation(nation);

        AudioFxSound.Instance.Play("Tank_Masters_11_1");
    }

    #region IHardBtnBack implementation
    public void onHardBtnBack() {
        OkClicked();
    }
    #endregion
}
