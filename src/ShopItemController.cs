/*
 * Drives one row of the shop: it fills the caption, description, price and icon for the assigned
 * ShopItemModel. It wires the buy button to an in-app purchase, a rewarded advert or a broker
 * advert, depending on the item type. Setting ShopItem only raises updateRequired, and the next
 * Update calls UpdateGood. Update also runs a countdown for timed items, replacing the price with
 * the time left and blocking the button until it expires. A finished purchase raises
 * updateRequired again, which lets UpdateGood switch the row to its bought state.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;
using UnityEngine.Purchasing;
using ru.cyvomex.tanks;
using datahelpers = ru.cyvomex.tanks.datahelpers;
using audio = ru.cyvomex.tanks.audio;
using utils = ru.cyvomex.tanks.utils;

public class ShopItemController : MonoBehaviour {

    private GameObject caption;
    private Image image;
    private GameObject description;
    private GameObject price;
    private GameObject bottomLine;
    private GameObject buttonGo;
    private GameObject bought;

    private Text captionText;
    private Text timeText;
    private Text priceText;
    private Button button;

    private LanguageManager language;

    private float lastTimerUpdate;
    private bool updateRequired;
    private ShopItemModel shopItem;

    /// <summary>
    /// The setter only flags a refresh; UpdateGood runs on the next Update, after Awake has cached
    /// the child references.
    /// </summary>
    public ShopItemModel ShopItem {
        get {
            return shopItem;
        }
        set {
            shopItem = value;
            updateRequired = true;
        }
    }
    
    /// <summary>
    /// Decides whether Update runs the countdown. It always does for broker adverts, for IAP items
    /// only while their own border time is still running, and for any other item whose id contains
    /// "border.".
    /// </summary>
    bool ShowTimer()
    {
        if (shopItem.Type == ShopItemType.BrokerAdvertisement)
        {
            return true;
        }
        if (shopItem.Type == ShopItemType.IAP && datahelpers.GameData.Instance.BordersEnabledTimeLeft(shopItem.ItemId).TotalSeconds > 0)
        {
            return true;
        }
        if (shopItem.Type != ShopItemType.IAP && shopItem.ItemId.Contains("border."))
        {
            return true;
        }

        return false;
    }


    void Awake()
    {
        language = LanguageManager.Instance;

        // The prefab must have children named Caption, Image, Description, Line, Button,
        // Button/Text, Bought and Time; FindChild returns null for a missing one and the following
        // member access throws.
        caption = transform.FindChild("Caption").gameObject;
        image = transform.FindChild("Image").GetComponent<Image>();
        description = transform.FindChild("Description").gameObject;
        bottomLine = transform.FindChild("Line").gameObject;
        // price and priceText both refer to the Text under Button/Text, so the price and the
        // countdown share one label.
        price = transform.FindChild("Button/Text").gameObject;
        buttonGo = transform.FindChild("Button").gameObject;
        bought = transform.FindChild("Bought").gameObject;

        captionText = caption.GetComponent<Text>();
        timeText = transform.FindChild("Time").GetComponent<Text>();
        priceText = transform.FindChild("Button/Text").GetComponent<Text>();
        button = buttonGo.GetComponent<Button>();
    }

    void Update()
    {
        if (shopItem == null)
        {
            return;
        }

        if (updateRequired)
        {
            UpdateGood();
            updateRequired = false;
        }
        // Limits the countdown to about five refreshes a second; lastTimerUpdate advances only
        // when a timer is actually shown.
        if (Time.time - lastTimerUpdate < 0.2f)
        {
            return;
        }
        if (!ShowTimer())
        {
            return;
        }

        lastTimerUpdate = Time.time;


        TimeSpan timeLeft = new TimeSpan(0);
        // Tip items read the broker advert wait, and each border id and its rewarded_video variant
        // read the same border timer. Any other id leaves timeLeft at zero and falls to the else
        // branch.
        switch (shopItem.ItemId)
        {
            case "tip.element.item":
            case "tip.combination.item":
            case "tip.group.item":
                timeLeft = datahelpers.GameData.Instance.GetBrokerAdsTimeForNext(shopItem.ItemId);
                break;
            case "border.duplicatenew":
            case "border.duplicatenew.rewarded_video":
                timeLeft = datahelpers.GameData.Instance.BordersEnabledTimeLeft("border.duplicatenew");
                break;
            case "border.lastelementnew":
            case "border.lastelementnew.rewarded_video":
                timeLeft = datahelpers.GameData.Instance.BordersEnabledTimeLeft("border.lastelementnew");
                break;
            case "border.noreactionnew":
            case "border.noreactionnew.rewarded_video":
                timeLeft = datahelpers.GameData.Instance.BordersEnabledTimeLeft("border.noreactionnew");
                break;
        }

        if (timeLeft.TotalSeconds > 0)
        {
            // Adding the span to DateTime's default value lets HH and mm format it, and the
            // separator blinks with the millisecond part. For example, 1 h 5 min 30.3 s shows
            // "01:05" and 30.7 s shows "01 05".
            DateTime dt = new DateTime().Add(timeLeft);
            priceText.text = string.Format("{0:HH}{1}{2:mm}", dt, timeLeft.Milliseconds <= 500 ? ":" : " ", dt);
            button.interactable = false;
        }
        else
        {
            // When the timer runs out the button takes clicks again.
            priceText.text = language.GetTextValue("get");
            button.interactable = true;
        }
    }

    void UpdateGood()
    {
        captionText.text = language.GetTextValue(shopItem.TitleKey);
		Debug.LogFormat("Update {0}",captionText.text);
        description.GetComponent<Text>().text = language.GetTextValue(shopItem.DescriptionKey);
        price.GetComponent<Text>().text = GetMarketCost();
        image.sprite = GetSprite();

        // Only these three one-time ids are checked for ownership; when one is owned, the button
        // is hidden and Bought is shown. Nothing here re-enables the button, so a row once marked
        // bought stays that way.
        bool isNationPurchased = false;
        switch (shopItem.ItemId)
        {
            case "wrongacts.interstitial.disable":
                isNationPurchased = datahelpers.GameData.Instance.GetItemStatus("wrongacts.interstitial.disable");
                break;
            case "nation.germany.unlock":
                isNationPurchased = datahelpers.GameData.Instance.GetNationAccess(datahelpers.UNLOCKABLE_NATIONS.Germany) == NationAccess.Opened;
                break;
            case "nation.usa.unlock":
                isNationPurchased = datahelpers.GameData.Instance.GetNationAccess(datahelpers.UNLOCKABLE_NATIONS.USA) == NationAccess.Opened;
                break;
        }

        if (isNationPurchased)
        {
            DisableBuy();
        }

        // Clearing listeners first keeps one handler per click, since UpdateGood runs again after
        // every purchase callback.
        button.onClick.RemoveAllListeners();
        switch (shopItem.Type){

            case ShopItemType.IAP:
                button.onClick.AddListener(ProcessPurchase);
                break;
            case ShopItemType.Advertisement:
                button.onClick.AddListener(ProcessAdvertisement);
                break;
            case ShopItemType.BrokerAdvertisement:
                button.onClick.AddListener(ProcessBrokerAdvertisement);
                break;
            default:
                Debug.LogError("Incorrect shop itemId button behavior: " + shopItem.Type);
                break;
        }
    }

    string GetMarketCost()
    {
        switch (ShopItem.Type)
        {
            case ShopItemType.IAP:
                Product prod = StoreManager.Instance.GetProduct(ShopItem.ItemId);
                // Falls back to the fixed placeholder when the store metadata has no localized
                // price string.
                return prod.metadata.localizedPriceString ?? "XXX₽";

            default:
                return language.GetTextValue("get");
        }
    }

    Sprite GetSprite()
    {
        string name = string.Empty;

        // Maps item ids to icon names under Resources/Images; a pack and its single item, or a
        // border and its rewarded_video variant, share one icon.
        switch (shopItem.ItemId)
        {
            case "tip.combination.pack":
            case "tip.combination.item":
                name = "shop_icon_combination";
                break;
            case "tip.elements.pack":
            case "tip.element.item":
                name = "shop_icon_element";
                break;
            case "tip.group.pack":
            case "tip.group.item":
                name = "shop_icon_groups";
                break;
            case "border.duplicatenew":
            case "border.duplicatenew.rewarded_video":
                name = "shop_icon_duplicates";
                break;
            case "border.lastelementnew":
            case "border.lastelementnew.rewarded_video":
                name = "shop_icon_lastelement";
                break;
            case "border.noreactionnew":
            case "border.noreactionnew.rewarded_video":
                name = "shop_icon_noreaction";
                break;
            case "wrongacts.interstitial.disable":
                name = "interstitial_disable";
                break;
            case "nation.germany.unlock":
                name = "Nations/shop_icon_germany";
                break;
            case "nation.usa.unlock":
                name = "Nations/shop_icon_usa";
                break;
        }

        return Resources.Load<Sprite>("Images/" + name);
    }

    void DisableBuy()
    {
        buttonGo.SetActive(false);
        bought.SetActive(true);
    }

    void ProcessPurchase()
    {
        bool itemBought = false;
        // For the three one-time items, a balance above zero means the item is already owned, so a
        // Restore dialog and a sound replace a new purchase.
        switch (shopItem.ItemId)
        {
            case "wrongacts.interstitial.disable":
            case "nation.germany.unlock":
                if (ShopInventoryWrapper.GetItemBalance(shopItem.ItemId) > 0)
                {
                    itemBought = true;
                }
                break;
            case "nation.usa.unlock":
                if (ShopInventoryWrapper.GetItemBalance(shopItem.ItemId) > 0)
                {
                    itemBought = true;
                }
                break;
        }

        if (itemBought)
        {
            GameObject dialog = (GameObject)Instantiate(utils.HashPrefab.Instance.get("Prefabs/Dialog/Restore Dialog"));
            dialog.transform.SetParent(SceneController.Instance.Canvas.transform, false);
            audio.AudioFxSound.Instance.Play("Tank_Masters_11_1");
        }
        else
        {
            // The completion callback only flags a refresh; UpdateGood then rereads ownership and
            // can switch the row to Bought.
            StoreManager.Instance.InitiatePurchase(ShopItem, () => { Debug.LogFormat("set updaterequired for {0}", captionText.text ); updateRequired = true;});
        }
    }

    void ProcessAdvertisement()
    {
        // Reward is assigned before ShowAdvert is called; ids other than the three rewarded_video
        // borders leave Reward unchanged.
        switch (shopItem.ItemId)
        {
            case "border.duplicatenew.rewarded_video":
                AdvertiseService.Instance.Reward = AdvertiseReward.BORDER_DUPLICATE_1_HOUR;
                break;
            case "border.lastelementnew.rewarded_video":
                AdvertiseService.Instance.Reward = AdvertiseReward.BORDER_LASTELEMENT_1_HOUR;
                break;
            case "border.noreactionnew.rewarded_video":
                AdvertiseService.Instance.Reward = AdvertiseReward.BORDER_NOREACTION_1_HOUR;
                break;
        }
        // On completion the item is granted through ShopInventoryWrapper.BuyItem. The PlayerPrefs
        // flag below is written right after this call, without waiting for that callback.
        AdvertiseService.Instance.ShowAdvert( () =>
        {
            ShopInventoryWrapper.BuyItem(shopItem);
        });
        PlayerPrefs.SetInt("buy_advertise_block", 1);
    }

    void ProcessBrokerAdvertisement()
    {
        Debug.LogFormat("shopItem.Type: {0}, shopItem.ItemId: {1}", shopItem.Type, shopItem.ItemId);

        // Switches to the game screen with no nation before the advert, and on completion hands
        // the tip id to BrokerTipsController. The Reward assignment in between covers only the
        // three tip item ids.
        SceneController.Instance.ShowGameScreen(null);
        switch (shopItem.ItemId)
        {
            case "tip.group.item":
                AdvertiseService.Instance.Reward = AdvertiseReward.GROUP;
                break;
            case "tip.combination.item":
                AdvertiseService.Instance.Reward = AdvertiseReward.COMBINATION;
                break;
            case "tip.element.item":
                AdvertiseService.Instance.Reward = AdvertiseReward.RESULT_ELEMENT;
                break;
        }

        AdvertiseService.Instance.ShowAdvert(() =>
        {
            BrokerTipsController.Instance.TipAsReward(shopItem.ItemId);
        });
    }

    /// <summary>
    /// Called by ShopScreenController for the last row of each category.
    /// </summary>
    public void HideBottomLine() {
        bottomLine.SetActive(false);
    }
}
