/*
 * Drives the in-game screen. Awake looks up the scene's GameHolder, this object's headline and
 * menu children, and the line-center object. Start then subscribes to the holder's two regions and
 * to its active-element event. Show passes the optional callback to GameHolder and shows the menu,
 * headline and line center unless told not to. Hide reverses that and destroys the object after
 * 0.3 seconds. Element info requests open an element dialog that is re-raised through
 * OpenElementDialog, and the hardware back button closes shown results before falling back to
 * nation selection.
 */
using mixpanel;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.controller;
using ru.cyvomex.tanks.controller.screen;
using ru.cyvomex.tanks.controller.shop.Dialog;
using ru.cyvomex.tanks.datahelpers;
using ru.cyvomex.tanks.gift;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameScreenController : MonoBehaviour, IScreenController
{
    [HideInInspector]
    public GameHolderController GameHolder = null;
    public GameMenuController GameMenuController = null;

    private GameHeadlineController gameHeadlineController = null;
    private LineCenterController lineCenterController = null;

    /// <summary>
    /// Subscribers receive the dialog controller created for an element, after it has been shown.
    /// </summary>
    public event OpenElementDialogHandler OpenElementDialog;

    public void DisableDrawing()
    {
        BaseBehavior.DisableElement(gameObject);
    }

    public void EnableDrawing()
    {
        BaseBehavior.EnableElement(gameObject);
    }

    public void ShowUI()
    {
        GameMenuController.Show();

        gameHeadlineController.Show();
        // The counters are read from the active game's nation on every ShowUI call, so
        // GameData.Instance.ActiveGame must be set before the UI is shown.
        gameHeadlineController.UpdateCounters(GameData.Instance.ActiveGame.ActiveNation);
        lineCenterController.Show();
    }

    public void HideUI()
    {
        GameMenuController.Hide();

        gameHeadlineController.Hide();
        lineCenterController.Hide();
    }

    public void Show(bool dontShowUI, Action callback = null)
    {
        GameHolder.Show(callback, true);

        if (!dontShowUI)
            ShowUI();
    }

    public void Show()
    {
        Show(false, null);
    }

    public void Hide()
    {
        GameHolder.Hide();
        HideUI();

        Destroy(gameObject, 0.3f);
    }

    /// <summary>
    /// Null elements are ignored, so no dialog opens and no event is raised.
    /// </summary>
    private void showElementInfoDialog(Element element)
    {
        if (element != null)
        {
            var eidc = ElementDialogController.Show(element);
            if (OpenElementDialog != null)
                OpenElementDialog(eidc);

        }
    }

    private void activeElementChanged(ElementController element)
    {
        TipsController.UpdateCurrentActiveElement(element);
    }

    private void Start()
    {
        GameHolder.LeftRegion.OnElementInfo += showElementInfoDialog;
        GameHolder.RightRegion.OnElementInfo += showElementInfoDialog;
        GameHolder.OnActiveElementChanged += activeElementChanged;
    }

    /// <summary>
    /// Removes exactly the three handlers Start attached, so the holder's events stop calling into
    /// this destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        GameHolder.LeftRegion.OnElementInfo -= showElementInfoDialog;
        GameHolder.RightRegion.OnElementInfo -= showElementInfoDialog;
        GameHolder.OnActiveElementChanged -= activeElementChanged;
    }

    private void Awake()
    {
        // Everything is found by name or path, so GameHolder, "GameHolder/Line Center" and this
        // object's "Headline" and "Game Menu" children must exist before Start uses GameHolder.
        var gameHolderGo = GameObject.Find("GameHolder").gameObject;
        var gameHeadlineGo = this.transform.FindChild("Headline").gameObject;
        var lineCenterGo = GameObject.Find("GameHolder/Line Center").gameObject;

        GameHolder = gameHolderGo.GetComponent<GameHolderController>();
        gameHeadlineController = gameHeadlineGo.GetComponent<GameHeadlineController>();
        lineCenterController = lineCenterGo.GetComponent<LineCenterController>();
        GameMenuController = this.transform.FindChild("Game Menu").GetComponent<GameMenuController>();
    }

    public void onHardBtnBack()
    {
        // While result elements are listed, back only closes them; a later press with none left
        // returns to nation selection.
        if (GameHolder.ResultElementsContainerController.resultElements.Count > 0)
        {
            GameHolder.ResultElementsContainerController.closeHandler();
        }
        else
        {
            SceneController.Instance.ShowNationSelection();
        }
    }
}
