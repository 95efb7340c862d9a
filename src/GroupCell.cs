using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityNightPool;

/// <summary>
/// Pooled group of the board: picture and title. The open group shows its back arrow, on the
/// side facing the centre; a tap on a group runs the tap handler.
/// </summary>
public class GroupCell : PoolObject, IPointerClickHandler
{
    public Image Picture;
    public Text Title;
    public Image Arrow;

    private Action _onSingleTap;

    public bool IsHighlight
    {
        set { Arrow.gameObject.SetActive(value); }
    }

    /// <summary>
    /// The cell takes the picture's name too, so the player can tell the cells apart.
    /// </summary>
    public GroupCell SetPicture(string pictureKey)
    {
        name = pictureKey;
        Picture.SetSprite(pictureKey);
        return this;
    }

    public GroupCell SetTitle(string title)
    {
        Title.SetText(title);
        return this;
    }

    /// <summary>
    /// The arrow points to the centre: right on the left side, mirrored on the right side.
    /// </summary>
    public GroupCell SetArrow(Side side)
    {
        Arrow.transform.localScale = new Vector3(side == Side.Left ? 1f : -1f, 1f, 1f);
        return this;
    }

    public GroupCell SetSingleTapHandler(Action action)
    {
        _onSingleTap = action;
        return this;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.clickCount == 1 && _onSingleTap != null)
        {
            _onSingleTap();
        }
    }
}
