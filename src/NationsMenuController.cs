/*
 * Builds one button per nation from the game data, sorted by priority, and shows or hides this
 * menu together with its bottom menu through the animator's "isVisible" flag. Choosing an opened
 * nation hides the menu and raises OnNationSelected. Choosing a not-purchased nation with id 878
 * or 251 opens a confirmation dialog, which either unlocks the nation for free through GameData or
 * starts a store purchase. A nation update from GameData rebuilds the buttons and shows the menu
 * again. Awake must run before GenerateContent, because it creates the button list.
 */
using System.Collections.Generic;
using System.Linq;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.controller.dialog;
using ru.cyvomex.tanks.controller.screen;
using ru.cyvomex.tanks.datahelpers;
using UnityEngine;

public class NationsMenuController : MonoBehaviour, IScreenController {
    public delegate void NationSelected(Nation nation);
    public event NationSelected OnNationSelected;
    public GameObject NationBtnPrefab;
    public GameObject NationsBottomMenu;
    /// <summary>
    /// Buttons made by the last GenerateContent call, kept so the next rebuild can destroy them
    /// before making new ones.
    /// </summary>
    private List<GameObject> buttons;
    public float TopElementOffset = 0f;
    public float TopStartOffset = 0f;
    public Sprite[] ImageNations;

    public void Show() {
        var animator = GetComponent<Animator>();
        animator.SetBool("isVisible", true);

        var nationsBottomMenuController = NationsBottomMenu.GetComponent<NationsBottomMenuController>();
        nationsBottomMenuController.Show();
    }

    public void Hide() {
        var animator = GetComponent<Animator>();
        animator.SetBool("isVisible", false);

        var nationsBottomMenuController = NationsBottomMenu.GetComponent<NationsBottomMenuController>();
        nationsBottomMenuController.Hide();
    }

    public void onHardBtnBack() {
        SceneController.Instance.ShowMainMenu();
    }

    void Awake() {
        buttons = new List<GameObject>();
        // GameData is a shared instance, so OnDestroy removes this handler to stop it calling into
        // a destroyed menu.
        GameData.Instance.OnNationUpdate += OnNationOpened;
    }

    void OnDestroy() {
        GameData.Instance.OnNationUpdate -= OnNationOpened;
    }

    void OnNationOpened() {
        GenerateContent();
        Show();
    }

    public void GenerateContent() {
        var wrapper = transform.Find("Wrapper");

        foreach (var button in buttons) {
            Destroy(button);
        }

        var unsortedData = new List<Nation>();
        unsortedData.AddRange(GameData.Instance.Nations.Values);
        // Buttons are ordered by ascending Priority; for example, priorities 2, 0, 1 give buttons
        // for 0, 1, 2, since each new button is appended to the wrapper after the last.
        var data = unsortedData.OrderBy(o => o.Priority).ToList();
        int counter = 0;

        foreach (var nation in data) {
            var newNationBtn = Instantiate(NationBtnPrefab);
            var nationBtnController = newNationBtn.GetComponent<NationBtnController>();

            newNationBtn.transform.SetParent(wrapper);
            nationBtnController.setNation(nation, nation.getNationImage());
            buttons.Add(newNationBtn);
            // The handler acts only on the Opened and NotPurchased access states; a nation in any
            // other state does nothing when clicked.
            nationBtnController.OnSelected += (Nation argNation) => {
                if (argNation.Access == NationAccess.Opened) {
                    AudioFxSound.Instance.Play("menu_click");
                    Hide();
                    if (OnNationSelected != null)
                        OnNationSelected(argNation);
                }
                else if (argNation.Access == NationAccess.NotPurchased) {
                    // Only ids 878 and 251 map to an unlock product; any other not-purchased
                    // nation does nothing.
                    switch (argNation.Id) {
                        case 878: getConfirmDialog(ItemType.Germany, "nation.germany.unlock"); break;
                        case 251: getConfirmDialog(ItemType.USA, "nation.usa.unlock"); break;
                    }
                }
            };

            counter++;
        }
    }

    void getConfirmDialog(ItemType type, string productId) {
        Debug.LogFormat("Opened elements: {0}, required: {1}",
            GameData.Instance.OpenedElements, GameData.Instance.RequiredElementsForFreeNation);
        // If res is false the dialog was declined and nothing happens. If free is true the nation
        // is opened through GameData without a purchase; otherwise a store purchase starts for the
        // same item.
        ConfirmNationDialogCtrl.ConfirmPurhcase(type, (res, free) => {
            if (!res)
                return;

            ShopItemModel itemModel = InGameStoreWrapper.GetItemByItemId(productId);

            if (free) {
                UNLOCKABLE_NATIONS nation = UNLOCKABLE_NATIONS.None;
                // The nation is chosen by comparing the item id with the two product ids; any
                // other id leaves None, which is passed to OpenNationFree unchanged.
                if (itemModel.ItemId == "nation.germany.unlock")
                    nation = UNLOCKABLE_NATIONS.Germany;
                else if (itemModel.ItemId == "nation.usa.unlock")
                    nation = UNLOCKABLE_NATIONS.USA;

                GameData.Instance.OpenNationFree(nation);
            }
            else {
                StoreManager.Instance.InitiatePurchase(itemModel);
            }
        });
    }
}
