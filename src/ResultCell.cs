/*
 * Shows one result entry as a group part and an element part, each with a title and an image, plus
 * a brief text for the element. Setters return the same cell so calls can be chained while the
 * cell is filled. When the cell starts, both images grow from zero to full size in a short
 * staggered animation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResultCell : MonoBehaviour
{
    public GameObject Group;
    public Text TitleGroup;
    public Image ImageGroup;
    public Text TitleElement;
    public Image ImageElement;
    public Text BriefElement;

    /// <summary>
    /// Each setter changes one view field and returns this, so a caller can fill a new cell in one
    /// chained expression.
    /// </summary>
    public ResultCell SetActiveGroup(bool active)
    {
        Group.SetActive(active);
        return this;
    }

    public ResultCell SetTitleGroup(string text)
    {
        TitleGroup.SetText(text);
        return this;
    }

    public ResultCell SetTitleElement(string text)
    {
        TitleElement.SetText(text);
        return this;
    }

    public ResultCell SetBriefElement(string text)
    {
        BriefElement.SetText(text);
        return this;
    }

    /// <summary>
    /// The string overloads pass true to SetSprite, while the Sprite overloads do not.
    /// </summary>
    public ResultCell SetImageGroup(string sprite)
    {
        ImageGroup.SetSprite(sprite, true);
        return this;
    }

    public ResultCell SetImageGroup(Sprite sprite)
    {
        ImageGroup.SetSprite(sprite);
        return this;
    }

    public ResultCell SetImageElement(string sprite)
    {
        ImageElement.SetSprite(sprite, true);
        return this;
    }

    public ResultCell SetImageElement(Sprite sprite)
    {
        ImageElement.SetSprite(sprite);
        return this;
    }

    public void Start()
    {
        // Timing example: the sequence waits 0.3 s, the element image scales over 0.3 to 0.6 s,
        // and the group starts 0.1 s later, finishing at 0.7 s.
        var delay = 0.1f;
        var duration = 0.3f;
        var seq = DOTween.Sequence();
        // Both targets are set to zero scale before the tweens are added, so they stay hidden
        // until their tween begins.
        ImageElement.rectTransform.localScale = Vector3.zero;
        ((RectTransform) Group.transform).localScale = Vector3.zero;
        seq.Insert(0f, ImageElement.rectTransform.DOScale(Vector3.one, duration));
        seq.Insert(delay, ((RectTransform) Group.transform).DOScale(Vector3.one, duration));
        seq.SetDelay(duration);
    }
}
