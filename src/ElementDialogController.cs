/*
 * A popup that shows one element's caption, picture, description and a localized label for its
 * share button. The static Show instantiates the dialog prefab under the scene canvas, fills these
 * fields, keeps the element for sharing, and plays the show sound and animation. HideThenDestroy,
 * which the hardware back button also calls, plays the hide animation, schedules destruction and
 * raises CloseElementDialog. The share button opens a share dialog for the stored element.
 */
using DG.Tweening;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.datahelpers;
using ru.cyvomex.tanks.utils;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class ElementDialogController : MonoBehaviour, IDialogController, IHardBtnBack
{
    public event CloseElementDialogHandler CloseElementDialog;

    public Element element;

    // Use this for initialization
    private void Start()
    {
    }

    private void OnDestroy()
    {
        // Asks Unity to unload assets that are no longer referenced once the dialog is destroyed.
        Resources.UnloadUnusedAssets();
    }

    private void Show()
    {
        AudioFxSound.Instance.Play("Tank_Masters_11_1");
        Animator animator = GetComponent<Animator>();
        animator.SetTrigger("Show");
    }

    public void HideThenDestroy()
    {
        AudioFxSound.Instance.Play("menu_click");

        Animator animator = GetComponent<Animator>();
        animator.SetTrigger("Hide");
        // Destruction waits 0.5 s so the Hide animation can play. CloseElementDialog is raised
        // right away, while the object still exists.
        Destroy(gameObject, 0.5f);

        if (CloseElementDialog != null)
        {
            CloseElementDialog(this);
        }
    }

    public void SetCaption(string val)
    {
        // Each setter looks up its child by path on every call, so these paths must match the
        // prefab's hierarchy.
        Text text = transform.FindChild("Panel/Caption").GetComponent<Text>();
        text.text = val;
    }

    public void SetImage(Sprite sprite)
    {
        Image image = transform.FindChild("Panel/Image").GetComponent<Image>();
        image.sprite = sprite;
    }

    public void SetDescription(string val)
    {
        Text text = transform.FindChild("Panel/Text").GetComponent<Text>();
        text.text = val;
    }

    public void SetTextBtnShare(string val)
    {
        Text text = transform.FindChild("Panel/Panel/Button Share/Text").GetComponent<Text>();
        text.text = val;
    }

    public static ElementDialogController Show(Element element)
    {
        LanguageManager languageManager = LanguageManager.Instance;

        GameObject go = (GameObject)Instantiate(HashPrefab.Instance.get("Prefabs/Element Dialog"), Vector3.zero, Quaternion.identity);
        // worldPositionStays false keeps the prefab's local layout relative to the canvas.
        go.transform.SetParent(SceneController.Instance.Canvas.transform, false);

        ElementDialogController ctrl = go.GetComponent<ElementDialogController>();
        ctrl.SetCaption(element.Caption);
        Sprite image = ImagesController.Instance.GetSpriteByName(element.PictureName);
        ctrl.SetImage(image);
        ctrl.SetDescription(element.Description);
        ctrl.SetTextBtnShare(languageManager.GetTextValue("screen.game.button.share"));
        ctrl.element = element;

        ctrl.Show();

        return ctrl;
    }

    public void OnShareBtn()
    {
        AudioFxSound.Instance.Play("Tank_Masters_11_1");
        ShareDialogCtrlNew.Create(element);
    }

    public void onHardBtnBack()
    {
        HideThenDestroy();
    }
}
