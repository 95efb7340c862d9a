/*
 * Shows queued notices one at a time, sliding each pooled cell down by HeightCell, holding it for
 * five seconds and sliding it back before returning it to the pool. Update starts the next notice
 * only while no cell is current, and the cell's button can hide it early.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class Notify : MonoBehaviour
{
    private NotifyCell _currentNotify;
    private int _shownCount;
    public Queue<NotifyItem> Queue = new Queue<NotifyItem> ();
    public float HeightCell = 140;

    public void AddNotify (NotifyItem notify)
    {
        Queue.Enqueue (notify);
    }

    public Notify SetHeightCell(float height)
    {
        HeightCell = height; 
        return this;
    }

    IEnumerator ShowNotify(NotifyItem notify)
    {
        NotifyCell notifyCell = CreateNotify (notify);
        var t = (RectTransform) notifyCell.transform;

        t.SetParent(transform, true);
        t.SetLocalScale(Vector3.one);
        t.SetAnchorPosition(Vector2.zero);
        t.SetOffset(Vector2.zero, Vector2.one);
        t.SetSideDelta(new Vector2 (0, HeightCell));

        _currentNotify = notifyCell;
        // The pool may hand this cell to a later notice, so the count tells whether it is still this one.
        var shown = ++_shownCount;
        yield return t.DOAnchorPosY(-HeightCell, 0.3f).WaitForCompletion();
        yield return new WaitForSeconds(5f);
        // If the button already hid this notice, or a newer one is showing, the timed hide is
        // skipped.
        if (_currentNotify == notifyCell && _shownCount == shown)
        {
            yield return HideNotify();
        }
    }

    IEnumerator HideNotify()
    {
        if (_currentNotify == null)
        {
            yield break;
        }
        var notifyCell = _currentNotify;
        // Cleared before the slide-out, so Update may start the next notice while this one is
        // still leaving.
        _currentNotify = null;
        var t = (RectTransform) notifyCell.transform;
        yield return t.DOAnchorPosY(0, 0.3f).WaitForCompletion ();
        PoolDirector.Main.Destroy(notifyCell.transform);
        yield return new WaitForSeconds(1f);
    }

    void Update()
    {
        if (_currentNotify != null)
        {
            return;
        }

        if (Queue.Count > 0)
        {
            // The coroutine runs up to its first yield inside StartCoroutine and sets
            // _currentNotify there, so the next frame's Update waits instead of starting a second
            // notice.
            StartCoroutine (ShowNotify(Queue.Peek ()));
            Queue.Dequeue ();
        }
    }

    NotifyCell CreateNotify (NotifyItem notify)
    {
        NotifyCell cell = PoolDirector.Main.Load<NotifyCell>();
        var el = cell.GetComponent<LayoutElement> ();
        el.minHeight = HeightCell;
        el.preferredHeight = HeightCell;

        cell.Title.SetText(notify.Title);
        cell.Picture.SetSprite(notify.Picture);
        cell.Description.SetText(notify.Description);
        cell.Button.OnClick = () => {
            StartCoroutine (HideNotify());
        };
        return cell;
    }
}
