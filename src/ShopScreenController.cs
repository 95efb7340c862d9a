/*
 * Builds and runs the shop screen. Start creates one panel per store category, with a caption and
 * one ShopItemController row per item, while Show and Hide play Animator triggers. BtnExit returns
 * to a screen chosen from the controller recorded by setLastIScreenController; unless that
 * controller is set first, exit always leads to the help screen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.controller.screen;
using ru.cyvomex.tanks.datahelpers;
using audio = ru.cyvomex.tanks.audio;

public class ShopScreenController : MonoBehaviour, ru.cyvomex.tanks.controller.screen.IScreenController {

    private GameObject captionPrefab;
    private GameObject itemPrefab;
    private GameObject panelPrefab;

    private GameObject screenGo;

    IScreenController lastIScreenController;

    void Awake()
    {
        captionPrefab = (GameObject)Resources.Load("Prefabs/Shop/Caption");
        itemPrefab = (GameObject)Resources.Load("Prefabs/Shop/Item");
        panelPrefab = (GameObject) Resources.Load("Prefabs/Shop/Panel");
    }

    public void Show()
    {
        LanguageManager language = LanguageManager.Instance;
        Transform titleContainer = transform.FindChild("Menu/Panel/Text/Text");
        titleContainer.GetComponent<Text>().text = language.GetTextValue("screen.shop.title");

        Animator anim = GetComponent<Animator>();
        anim.SetTrigger("Show");
    }

    public void Hide()
    {
        Animator anim = GetComponent<Animator>();
        anim.SetTrigger("Hide");

        // Leaves half a second for the Hide trigger's animation before the object is removed.
        Destroy(gameObject, 0.5F);
    }

    void Start()
    {
        LanguageManager language = LanguageManager.Instance;
        Transform contentContainer = transform.FindChild("Content");

        ShopCategoryModel[] categories = InGameStoreWrapper.GetCategories();
        foreach (ShopCategoryModel category in categories)
        {
            GameObject panel = Instantiate(panelPrefab);
            GameObject captionGo = Instantiate(captionPrefab);

            panel.transform.SetParent(contentContainer, false);
            captionGo.transform.SetParent(panel.transform, false);

            Transform titleContainer = captionGo.transform.FindChild("Text");
            titleContainer.GetComponent<Text>().text = language.GetTextValue(category.Name);

            GameObject itemGo;
            int i = 0;
            foreach (ShopItemModel item in category.Items)
            {
                itemGo = Instantiate(itemPrefab);
                itemGo.transform.SetParent(panel.transform, false);

                ShopItemController controller = itemGo.GetComponent<ShopItemController>();
                // Assigning ShopItem only flags the row; its texts and button are filled on that
                // row's next Update.
                controller.ShopItem = item;

                // True only for the last item: with three items, i = 2 meets 3 - 1, and that row
                // loses its bottom line.
                if (i >= category.Items.Length - 1)
                {
                    controller.HideBottomLine();
                }
                i++;
            }
        }
    }

    public void setLastIScreenController(IScreenController lastIScreenController) {
        this.lastIScreenController = lastIScreenController;
    }

    public void BtnExit()
    {
        audio.AudioFxSound.Instance.Play("menu_click");

        // A help screen opened from the game returns to the game, with the active game's nation,
        // or with null when no game is active. A help screen opened elsewhere returns to nation
        // selection. From the game screen the exit returns to the game, and any other value, null
        // included, goes to the help screen.
        if (lastIScreenController is HelpScreenController) {
            HelpScreenController hsc = (HelpScreenController) lastIScreenController;
            if (hsc.FromGameScreenController) {
                ActiveGame ag = GameData.Instance.ActiveGame;
                if (ag != null) {
                    SceneController.Instance.ShowGameScreen(ag.ActiveNation);
                }
                else {
                    SceneController.Instance.ShowGameScreen(null);
                }
            }
            else {
                SceneController.Instance.ShowNationSelection();
            }
        }
        else if (lastIScreenController is GameScreenController) {
            ActiveGame ag = GameData.Instance.ActiveGame;
            if (ag != null) {
                SceneController.Instance.ShowGameScreen(ag.ActiveNation);
            }
            else {
                SceneController.Instance.ShowGameScreen(null);
            }
        }
        else {
            SceneController.Instance.ShowHelpScreen();
        }
    }

    /// <summary>
    /// The hardware back button behaves exactly like the exit button.
    /// </summary>
    public void onHardBtnBack() {
        BtnExit();
    }
}
