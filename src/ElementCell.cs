using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityNightPool;

/// <summary>
/// Pooled element of the board: picture, title, hint border and highlight. A tap and a double tap
/// run their handlers; a dragged cell follows the pointer, tells the cell it passes over, and
/// dropped onto another cell runs its drop handler with that cell's element.
/// </summary>
public class ElementCell : PoolObject, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    /// <summary>
    /// A cell counts as under the pointer within this distance of its centre (half the slots' spacing).
    /// </summary>
    private const float HitRadius = 6f;

    public Image Picture;
    public Text Title;
    public Image Border;
    public GameObject Highlight;

    private ComponentElement _payload;
    private Action<ComponentElement> _onDrop;
    private Action<ComponentElement, ComponentElement> _onDragOver;
    private Action<ComponentElement, ComponentElement> _onDragOut;
    private Action _onSingleTap;
    private Action _onDoubleTap;
    private Vector3 _dragStart;
    private ElementCell _over;

    public bool IsHighlight
    {
        set { Highlight.SetActive(value); }
    }

    /// <summary>
    /// The cell takes the picture's name too, so the player can tell the cells apart.
    /// </summary>
    public ElementCell SetPicture(string pictureKey)
    {
        name = pictureKey;
        Picture.SetSprite(pictureKey);
        return this;
    }

    public ElementCell SetTitle(string title)
    {
        Title.SetText(title);
        return this;
    }

    /// <summary>
    /// Empty hides the border; the others show their sprite.
    /// </summary>
    public ElementCell SetBorder(ElementBorderType type)
    {
        Border.gameObject.SetActive(type != ElementBorderType.Empty);
        Border.SetSprite(Documents.ImagesUrl("Board/Border" + type));
        return this;
    }

    /// <summary>
    /// The handler runs when this cell is dropped onto another one, with that cell's element;
    /// payload is this cell's own element.
    /// </summary>
    public ElementCell SetDropHandle(Action<ComponentElement> action, ComponentElement payload)
    {
        _onDrop = action;
        _payload = payload;
        return this;
    }

    /// <summary>
    /// Runs on the cell a dragged one comes over, with this cell's element and the dragged one's.
    /// </summary>
    public ElementCell SetDragOverHandle(Action<ComponentElement, ComponentElement> action)
    {
        _onDragOver = action;
        return this;
    }

    public ElementCell SetDragOutHandle(Action<ComponentElement, ComponentElement> action)
    {
        _onDragOut = action;
        return this;
    }

    public ElementCell SetSingleTapHandler(Action action)
    {
        _onSingleTap = action;
        return this;
    }

    public ElementCell SetDoubleTapHandler(Action action)
    {
        _onDoubleTap = action;
        return this;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        var action = eventData.clickCount == 2 ? _onDoubleTap : eventData.clickCount == 1 ? _onSingleTap : null;
        if (action != null)
        {
            action();
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _dragStart = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
        var over = transform.parent.parent.GetComponentsInChildren<ElementCell>()
            .Where(c => c != this && c.transform.localScale.x > 0f)
            .FirstOrDefault(c => ((Vector2)c.transform.position - eventData.position).magnitude < HitRadius);
        if (over != _over)
        {
            DragOut();
            _over = over;
            if (_over != null && _over._onDragOver != null)
            {
                _over._onDragOver(_over._payload, _payload);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        DragOut();
        transform.position = _dragStart;
    }

    /// <summary>
    /// The dragged cell's drop handler runs with this cell's element.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        var dragged = eventData.pointerDrag == null ? null : eventData.pointerDrag.GetComponent<ElementCell>();
        if (dragged != null && dragged != this && dragged._onDrop != null)
        {
            dragged._onDrop(_payload);
        }
    }

    private void DragOut()
    {
        if (_over != null && _over._onDragOut != null)
        {
            _over._onDragOut(_over._payload, _payload);
        }
        _over = null;
    }
}
