using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A row of pages, each as wide as the view, that snaps to whole pages: a swipe moves one page on,
/// SnapToIndex to any page, and OnRelease tells the page it snaps to. Only the pages in view are
/// shown. A starting index set after Awake still applies.
/// </summary>
public class ScrollSnap : MonoBehaviour, IEndDragHandler
{
    public const float KDurationSnapTime = 0.3f;

    [Serializable]
    public class IndexEvent : UnityEvent<int>
    {
    }

    public UnityEvent<int> OnRelease = new IndexEvent();

    private readonly List<RectTransform> _pages = new List<RectTransform>();
    private RectTransform _content;
    private int _index;
    private float _position;
    private bool _isUserInteractionEnabled = true;

    public int StartingIndex
    {
        set
        {
            _index = value;
            _position = value;
            Layout();
        }
    }

    public bool IsUserInteractionEnabled
    {
        set { _isUserInteractionEnabled = value; }
    }

    protected virtual void Awake()
    {
        _content = transform.CreateArea("Content");
    }

    protected virtual void Update()
    {
        Layout();
    }

    /// <summary>
    /// Adds the element's object as the last page.
    /// </summary>
    public void PushLayoutElement(LayoutElement element)
    {
        element.transform.SetParent(_content, false);
        _pages.Add((RectTransform)element.transform);
        Layout();
    }

    public int GetLastIndex()
    {
        return _pages.Count - 1;
    }

    public bool CanSnapToNext()
    {
        return _index < GetLastIndex();
    }

    public bool CanSnapToPrev()
    {
        return _index > 0;
    }

    public void SnapToNext()
    {
        if (CanSnapToNext())
        {
            SnapToIndex(_index + 1);
        }
    }

    public void SnapToPrev()
    {
        if (CanSnapToPrev())
        {
            SnapToIndex(_index - 1);
        }
    }

    public void SnapToIndex(int index)
    {
        _index = Mathf.Clamp(index, 0, GetLastIndex());
        DOTween.To(() => _position, position =>
        {
            _position = position;
            Layout();
        }, _index, KDurationSnapTime);
        OnRelease.Invoke(_index);
    }

    /// <summary>
    /// A swipe to the left shows the next page, one to the right the previous page.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!_isUserInteractionEnabled)
        {
            return;
        }
        var swipe = eventData.position.x - eventData.pressPosition.x;
        if (swipe < 0)
        {
            SnapToNext();
        }
        else if (swipe > 0)
        {
            SnapToPrev();
        }
    }

    private void Layout()
    {
        var width = ((RectTransform)transform).rect.width;
        for (var i = 0; i < _pages.Count; i++)
        {
            var offset = new Vector2((i - _position) * width, 0f);
            _pages[i].SetFrame(Vector2.zero, Vector2.one, offset, offset);
            _pages[i].gameObject.SetActive(Mathf.Abs(i - _position) < 1f);
        }
    }
}
