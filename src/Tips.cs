using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the hints panel: the hint's icon, title, brief and balance, with Use, Buy and Ads.
/// </summary>
public class TipCell : MonoBehaviour
{
    public Image Icon;
    public Text Title;
    public Text Brief;
    public Text Badge;
    public Button Use;
    public Button Buy;
    public Button Ads;
}

/// <summary>
/// The hints panel: a row for each item of TipsDataSource.GetData(), named after its hint, and
/// the Shop link. Use is offered while the balance lasts, Buy and Ads as the item says. Each
/// setter returns this so calls can be chained.
/// </summary>
public class Tips : MonoBehaviour
{
    public TipCell ReusableCell;
    public Button Shop;

    private Action _shop = () => { };
    private Action<Rewards> _ads = r => { };
    private Action<Rewards> _buy = r => { };
    private Action<Hints> _use = h => { };

    private void Awake()
    {
        ReusableCell.gameObject.SetActive(false);
        foreach (var item in TipsDataSource.GetData())
        {
            var tip = item;
            var cell = Instantiate(ReusableCell, transform, false);
            cell.name = tip.Hint.ToString();
            cell.Icon.SetSprite(tip.Icon, true);
            cell.Title.SetText(tip.Title);
            cell.Brief.SetText(tip.Brief);
            cell.Badge.text = tip.Badge.ToString();
            cell.Use.interactable = tip.Badge > 0;
            cell.Buy.gameObject.SetActive(tip.Buy);
            cell.Ads.gameObject.SetActive(tip.Ads);
            cell.Use.onClick.AddListener(() => Click(() => _use(tip.Hint)));
            cell.Buy.onClick.AddListener(() => Click(() => _buy(tip.BuyReward)));
            cell.Ads.onClick.AddListener(() => Click(() => _ads(tip.AdsReward)));
            cell.gameObject.SetActive(true);
        }
        Shop.onClick.AddListener(() => Click(_shop));
    }

    public Tips SetShopAction(Action action)
    {
        _shop = action;
        return this;
    }

    public Tips SetAdsAction(Action<Rewards> action)
    {
        _ads = action;
        return this;
    }

    public Tips SetBuyAction(Action<Rewards> action)
    {
        _buy = action;
        return this;
    }

    public Tips SetUseAction(Action<Hints> action)
    {
        _use = action;
        return this;
    }

    private static void Click(Action action)
    {
        AudioFxSound.Instance.Play("menu_click");
        action();
    }
}
