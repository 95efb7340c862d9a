using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a purchase confirm shows: the question, the item's icon, title and brief. Each setter
/// returns this so calls can be chained.
/// </summary>
public class ConfirmPurchase : MonoBehaviour
{
    public Text Header;
    public Image Icon;
    public Text Title;
    public Text Brief;

    public ConfirmPurchase SetHeader(string text)
    {
        Header.SetText(text);
        return this;
    }

    public ConfirmPurchase SetIcon(string sprite)
    {
        Icon.SetSprite(sprite, true);
        return this;
    }

    public ConfirmPurchase SetTitle(string text)
    {
        Title.SetText(text);
        return this;
    }

    public ConfirmPurchase SetBrief(string text)
    {
        Brief.SetText(text);
        return this;
    }
}
