/*
 * A persistent singleton that grants one of three hints as an advert reward. TipAsReward picks the
 * hint from the item id. Each hint draws a random combination of two opened elements that yields
 * at least one element not yet opened. The groups hint selects both groups and shows the game
 * holder. The combination hint also runs the combination once Show completes. The result hint
 * hides the game screen and opens a result panel that takes hardware back until it is closed.
 * Awake must run first, because it loads the result prefab.
 */
using UnityEngine;
using System;
using ru.cyvomex.tanks;
using System.Collections.Generic;

using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.datahelpers;

public class BrokerTipsController : MonoBehaviour 
{
    public static BrokerTipsController Instance { get; private set; }
    

    GameObject tipElementResultPrefab;


    /// <summary>
    /// Each Awake overwrites Instance, and DontDestroyOnLoad keeps this object across scene loads.
    /// </summary>
    void Awake()
    {
        tipElementResultPrefab = (GameObject)Resources.Load("Prefabs/Tip New Element");

        Instance = this;
        DontDestroyOnLoad(this);
    }

    private static System.Random rnd = new System.Random();

    /// <summary>
    /// Pairs use j starting at i, so each unordered pair is checked once, including an element with
    /// itself. For example, 3 opened elements give 6 pairs. A pair is kept only if some result is
    /// not opened yet. With no such pair, the list is empty.
    /// </summary>
    List<ElementCombination> GetValidCombinations()
    {
        ActiveGame game = GameData.Instance.ActiveGame;
        List<Element> openedElements = game.ActiveNation.GetOpenedElements();

        List<ElementCombination> validCombinations = new List<ElementCombination>();
        for (int i = 0; i < openedElements.Count; ++i)
        {
            for (int j = i; j < openedElements.Count; ++j)
            {
                ElementCombination res = GameData.Instance.FindValidCombination(openedElements[i], openedElements[j]);
                if (res != null)
                {
                    int newCount = 0;
                    foreach (var newElem in res.result)
                    {
                        if (!openedElements.Contains(newElem))
                            ++newCount;
                    }
                    if (newCount > 0)
                        validCombinations.Add(res);
                }
            }
        }
        return validCombinations;
    }

    /// <summary>
    /// Returns null when nothing is left to discover; rnd.Next(n) gives an index from 0 to n-1.
    /// </summary>
    ElementCombination GetRandomValidCombination()
    {
        List<ElementCombination> validCombinations = GetValidCombinations();

        if (validCombinations.Count == 0)
            return null;

        int rndIndex = rnd.Next(validCombinations.Count);
        return validCombinations[rndIndex];   
    }

    /// <summary>
    /// Unknown ids give no hint. The last-used time is recorded even then, and also when the chosen
    /// hint finds no combination.
    /// </summary>
    public void TipAsReward(string itemId)
    {
        switch (itemId)
        {
            case "tip.group.item":
                TipGroups();
                break;
            case "tip.combination.item":
                TipCombination();
                break;
            case "tip.element.item":
                TipShowResultElement();
                break;
        }
        GameData.Instance.UpdateBrokerAdsLastUsedTime(itemId);
    }

    /// <summary>
    /// The active screen must be a GameScreenController, because an explicit cast throws otherwise.
    /// </summary>
    void TipGroups()
    {
        ElementCombination combination = GetRandomValidCombination();
        if (combination == null)
            return;

        // set selected groups
        ActiveGame game = GameData.Instance.ActiveGame;
        game.SelectedLeftGroup = combination.componentA.Group;
        game.SelectedRightGroup = combination.componentB.Group;
        
        // show game study
        GameScreenController gameScreen = (GameScreenController)SceneController.Instance.ActiveScreenController;
        gameScreen.GameHolder.Show(null, false);
    }

    void TipCombination()
    {
        ElementCombination combination = GetRandomValidCombination();
        if (combination == null)
            return;


		// Groups are chosen before Show. The callback then finds the two components' controllers
		// in the left and right regions, brings the left one to front and starts the combination.
		GameHolderController.AnimationInProgress = true;
        GameScreenController gameScreen = (GameScreenController)SceneController.Instance.ActiveScreenController;

        gameScreen.HideUI();

        ActiveGame game = GameData.Instance.ActiveGame;
        game.SelectedLeftGroup = combination.componentA.Group;
        game.SelectedRightGroup = combination.componentB.Group;


        gameScreen.GameHolder.Show(() => {
            //- Run combination
            var elA = gameScreen.GameHolder.LeftRegion.GetElementController(combination.componentA);
            var elB = gameScreen.GameHolder.RightRegion.GetElementController(combination.componentB);
            elA.BringToFront();

            gameScreen.GameHolder.RunElementCombination(combination, elA, elB);
        }, false);
    }

    void TipShowResultElement()
    {
        ElementCombination combination = GetRandomValidCombination();
        if (combination == null)
            return;

        // hide game study
        GameScreenController gameScreen = (GameScreenController)SceneController.Instance.ActiveScreenController;
        AudioFxSound.Instance.PlayRandomClips("Tank_Masters_10_1", "Tank_Masters_10_2", null);
        gameScreen.Hide();

        // Create new element report
        GameObject tip = Instantiate(tipElementResultPrefab, Vector3.zero, Quaternion.identity) as GameObject ;
        // The panel's OnClose is what destroys the instantiated tip object; the panel itself
        // destroys only its close button.
        TipElementResult ctrl = tip.GetComponent<TipElementResult>();
        // The first result not yet opened is shown, the one that made the combination valid.
        List<Element> openedElements = GameData.Instance.ActiveGame.ActiveNation.GetOpenedElements();
        ctrl.Show(combination.result.Find(e => !openedElements.Contains(e)));

        // Make hard btn back available
        SceneController.Instance.listHardBtnBack.Add(ctrl);

        // The close steps run in this order: destroy the tip, clear the active screen, show the
        // game screen, then drop the back-button registration.
        ctrl.OnClose += () =>
        {
            Destroy(tip);

            SceneController.Instance.ActiveScreenController = null;
            SceneController.Instance.ShowGameScreen(null);

            SceneController.Instance.listHardBtnBack.Remove(ctrl);
        };
    }
}
