/*
 * Connects Next and Prev buttons to the Pager on the same object. On every physics step it turns
 * each button on or off from the pager's snap state. It also shakes the Next button once as a
 * hint.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Pager))]
public class ResultPagerConrols : MonoBehaviour
{
    public Button Next, Prev;

    public void Start()
    {
        var pager = GetComponent<Pager>();
        Next.onClick.AddListener(pager.SnapToNext);
        Prev.onClick.AddListener(pager.SnapToPrev);
        // Both buttons start disabled; FixedUpdate enables them once the pager reports that it can
        // move.
        Next.interactable = false;
        Prev.interactable = false;
    }

    void Awake()
    {
        // After a 0.5 s wait, Next is pushed 10 units right and shaken for 1 s with vibrato 10 and
        // elasticity 1.
        DOTween.Sequence()
            .Insert(0.5f, ((RectTransform) Next.transform).DOPunchAnchorPos(Vector2.right*10, 1f, 10, 1f));
    }

    void FixedUpdate()
    {
        var pager = GetComponent<Pager>();
        Next.interactable = pager.CanSnapToNext();
        Prev.interactable = pager.CanSnapToPrev();
        // Swiping is turned off when neither direction can be reached, such as when the pager
        // holds a single page.
        pager.IsUserInteractionEnabled = Next.interactable || Prev.interactable;
    }
}
