using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a nation's purchase confirm shows: flag, name, brief and the note on a free unlock. Each
/// setter returns this so calls can be chained.
/// </summary>
public class ConfirmPurchaseNation : MonoBehaviour
{
    public Image Flag;
    public Text Title;
    public Text Brief;
    public Text Note;

    public ConfirmPurchaseNation SetFlag(string sprite)
    {
        Flag.SetSprite(sprite, true);
        return this;
    }

    public ConfirmPurchaseNation SetTitle(string text)
    {
        Title.SetText(text);
        return this;
    }

    public ConfirmPurchaseNation SetBrief(string text)
    {
        Brief.SetText(text);
        return this;
    }

    public ConfirmPurchaseNation SetNote(string text)
    {
        Note.SetText(text);
        return this;
    }
}
