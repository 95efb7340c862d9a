/*
 * Drives one element tile on the board: its size, touch input, combination animations, border and
 * sorting layer. RelativeScale is read every frame to set the size. A touch becomes either a click
 * or a drag: OnTouchDown records the start points, Update moves the tile once the pointer passes
 * the drag threshold, OnTouchUp raycasts for a drop target and raises OnEndDragging, and
 * OnTouchRelease raises OnClick only when no drag happened. SetElement assigns the element and the
 * border flags that updateBorder and EnableDuplicateBorder read later. BringToFront and
 * BringToBack change sorting layers and re-sync the caption's layer with its parent.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.datahelpers;
using UnityEngine;

public class ElementController : MonoBehaviour
{
    public event SelectElementHandler OnClick;
    public event ReactionEndHandler OnReactionEnd;
    public event StartDraggingHandler OnStartDragging;
    public event EndDraggingHandler OnEndDragging;

    /// <summary>
    /// Drag threshold in world units. The pointer must move farther than this from the touch-down
    /// point, counting x and y only, before the tile starts to follow it.
    /// </summary>
    private const float DRAGING_SNAP = 8f;

    private Element element;
    public Element Element
    {
        get { return element; }
    }

    /// <summary>
    /// Base local scale. Update multiplies it by RelativeScale, so RelativeScale 1 gives 0.5, and
    /// the 0 set in Awake gives a zero-size tile until something raises it.
    /// </summary>
    private const float initialScale = 0.5f;
    private const float shakeDuration = 0.75f;
    private const float elementHeight = 28.6f;

    public float RelativeScale;
    public float RelativeRotation;
    public Vector2 reactionAnimParameter;
    private Animator animator;
    /// <summary>
    /// Set by Hide and run by MakeHidden. Each Hide call replaces it, and a Hide call with no
    /// callback clears it.
    /// </summary>
    private Action onHideEvent;
    private ElementBorderController elementBorderController;

    public ElementsContainerController ElementsContainer;

    /// <summary>
    /// Touch state: the world points captured at touch down, whether a touch is in progress, and
    /// whether the touch has crossed the drag threshold. wasDragged decides between click and drop
    /// on release.
    /// </summary>
    private Vector2 touchStartPosition;
    private bool isTouchStarted;
    private Vector3 elementStartPosition;
    private bool wasDragged;

    #region public filed
    private bool _selected;
    /// <summary>
    /// Setting Selected pushes the value straight into the animator's "Selected" bool.
    /// </summary>
    public bool Selected
    {
        set
        {
            _selected = value;
            updateActiveState();
        }
        get { return _selected; }
    }

    private bool enabledBorderNoReaction;
    private bool enabledBorderLastElement;
    private bool enabledBorderNoDuplicates;
    #endregion

    #region Unity Function
    private void Awake()
    {
        // Every border change in this class goes through this "Border" child's controller.
        elementBorderController = transform.FindChild("Border").GetComponent<ElementBorderController>();
        isTouchStarted = false;
        animator = GetComponent<Animator>();
        RelativeScale = 0;
    }

    private void Start()
    {
        fixTextMeshZIndex();
    }
    #endregion

    #region public Function

    /// <summary>
    /// Moves the tile, its direct children and the nested Back/Text object to the "Hidden" layer.
    /// The foreach covers only direct children, which is why Back/Text is set separately. The
    /// callback stored by Hide runs afterwards.
    /// </summary>
    public void MakeHidden()
    {
        gameObject.layer = LayerMask.NameToLayer("Hidden");

        foreach (Transform child in transform)
        {
            child.gameObject.layer = LayerMask.NameToLayer("Hidden");
        }
        transform.FindChild("Back/Text").gameObject.layer = LayerMask.NameToLayer("Hidden");

        if (onHideEvent != null)
        {
            onHideEvent();
        }

    }

    /// <summary>
    /// Mirrors MakeHidden with the "Default" layer, but runs no callback.
    /// </summary>
    public void MakeVisible()
    {
        gameObject.layer = LayerMask.NameToLayer("Default");

        foreach (Transform child in transform)
        {
            child.gameObject.layer = LayerMask.NameToLayer("Default");
        }
        transform.FindChild("Back/Text").gameObject.layer = LayerMask.NameToLayer("Default");
    }

    /// <summary>
    /// Starts the "Hide" animation and keeps the callback for MakeHidden.
    /// </summary>
    public void Hide(Action callback = null)
    {
        animator.SetTrigger("Hide");
        onHideEvent = callback;
    }

    public void Show()
    {
        animator.SetTrigger("Show");
    }

    #endregion

    #region private Function

    private void Update()
    {
        // With RelativeScale 0.8, scale is 0.5 × 0.8 = 0.4 on both axes.
        float scale = initialScale * RelativeScale;
        transform.localScale = new Vector2(scale, scale);

        // Dragging is tracked only between touch down and touch up, and only while the active game
        // allows elements to be selected; otherwise the tile stays put.
        if (isTouchStarted && !GameData.Instance.ActiveGame.isDisableSelectedElement)
        {
            // Both points are cast to 2D, so diff starts with z at 0; z is then set to -5 so the
            // dragged tile sits at the start z minus 5. The drag threshold counts x and y only.
            Vector3 diff = (Vector2)(Camera.main.ScreenToWorldPoint(Input.mousePosition)) - touchStartPosition;
            diff.z = -5;

            // The first frame past the threshold selects the tile, raises it to the front layer
            // and fires OnStartDragging once for this touch.
            if (!wasDragged && ((Vector2)diff).magnitude > DRAGING_SNAP)
            {
                wasDragged = true;
                Selected = true;
                BringToFront();

                if (OnStartDragging != null)
                {
                    OnStartDragging(this);
                }
            }

            if (wasDragged)
            {
                transform.position = elementStartPosition + diff;
            }
        }
    }

    private void updateActiveState()
    {
        // Uses GetComponent rather than the cached field, so setting Selected does not depend on
        // Awake having run.
        Animator animator = GetComponent<Animator>();
        animator.SetBool("Selected", _selected);
    }
    
    #endregion

    #region Events
    private void OnTouchDown()
    {
        // Touches are ignored on an empty slot, while a tween is moving this transform, and while
        // the tutorial is enabled.
        if (Element == null) return;
        if (DOTween.IsTweening(transform)) return;

        if (GameData.Instance.TutorialIsEnabled())
        {
            return;
        }

        touchStartPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Built from a Vector2, so z is 0. The dragged tile therefore sits at z -5, and
        // RevertElementToStartPosition returns it to z 0.
        elementStartPosition = new Vector2(transform.position.x, transform.position.y);
        isTouchStarted = true;
        wasDragged = false;
    }

    private void OnTouchUp()
    {
        isTouchStarted = false;
        
        if (wasDragged)
        {
            Selected = false;

            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // RaycastAll with a zero direction returns the colliders at the point. Only the first
            // hit that is not this tile is checked, so if that collider has no ElementController
            // the drop counts as a miss even when another tile lies under it.
            RaycastHit2D[] hits = Physics2D.RaycastAll(pos, Vector2.zero);
            ElementController elementCtrl = null;
            if(hits.Length > 0)
            {
                foreach(RaycastHit2D hit in hits)
                {
                    if(hit.collider.gameObject == gameObject)
                    {
                        continue;
                    }
                    elementCtrl = hit.collider.GetComponent<ElementController>();
                    break;
                }
            }

            // On a hit, the tile stays where it was dropped, and the OnEndDragging listener
            // decides what follows.
            if(elementCtrl != null)
            {
                if(OnEndDragging != null) {
                    OnEndDragging(this, elementCtrl);
                }
            } else {
                RevertElementToStartPosition();
                if(OnEndDragging != null) {
                    OnEndDragging(this, null);
                }
            }
        }
        
    }

    /// <summary>
    /// Raises OnClick only when the touch did not turn into a drag. wasDragged is reset only at the
    /// next touch down, so here it still holds the result of the touch that just ended. The
    /// handler's bool result is ignored.
    /// </summary>
    private void OnTouchRelease()
    {
        if (!wasDragged)
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }
    }

    public void RevertElementToStartPosition()
    {
        // DOMove goes back to the world position saved at touch down. The tile returns to the back
        // layer only after the move ends.
        transform.DOMove(elementStartPosition, 0.2f).OnComplete(() =>
        {
            BringToBack();
        });
    }

    #endregion

    #region public function

    private void onCombinationPlayed()
    {
        if (OnReactionEnd != null)
        {
            OnReactionEnd();
        }
    }

    /// <summary>
    /// Moves the tile along the given points as a Catmull-Rom path over 1.3 s, with path resolution
    /// 10. After that it starts a 0.5 s move to endPoint with a 0.1 s delay and runs callback at
    /// once, so callback fires before the final move ends.
    /// </summary>
    public void PlayCombination(Vector3[] points, Vector2 endPoint, Action callback = null)
    {
        transform.DOPath(points, 1.3f, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.magenta).SetEase(Ease.OutSine).OnComplete(() =>
        {
            transform.DOMove(endPoint, 0.5f).SetDelay(0.1f).SetEase(Ease.OutSine);

            if (callback != null)
            {
                callback();
            }
        });
    }

    /// <summary>
    /// Snaps rotation back to zero first so each punch starts upright, then shakes up to 10° about
    /// z for shakeDuration with 8 vibrations.
    /// </summary>
    public void PlayWrongCombination()
    {
        transform.DORotate(Vector3.zero, 0f);
        transform.DOPunchRotation(new Vector3(0, 0, 10f), shakeDuration, 8, 1);
    }

    #endregion

    #region border controller

    /// <summary>
    /// Red appears only when the caller asks for it and SetElement turned on duplicate borders.
    /// Otherwise updateBorder's rules apply, and those never choose red.
    /// </summary>
    public void EnableDuplicateBorder(bool enabled)
    {
        // если еще рано показывать красную обводку, то обновляем обводку по обычным правилам
        if(enabled && enabledBorderNoDuplicates)
        {
            elementBorderController.ChangeBorder(ElementBorderType.SolidRed);
        } else {
            updateBorder();
        }
    }
    
    /// <summary>
    /// Chooses the border in priority order: yellow when the element has no combinations at all and
    /// the last-element border is on; else dashed green when the no-reaction border is on and at
    /// least one combination yields a new element but none of those has both components open;
    /// otherwise Empty. Example: two new-element combinations, one with both components open, gives
    /// Empty.
    /// </summary>
    public void updateBorder()
    {
        ElementBorderType newBorder = ElementBorderType.Empty;

        List<ElementCombination> combinations = GameData.Instance.GetAllCombination(Element);

        if(combinations.Count == 0 && enabledBorderLastElement)
        {
            newBorder = ElementBorderType.SolidYellow;
        }
        else if (enabledBorderNoReaction)
        {
            bool anyInUnion = false;

            List<ElementCombination> newElementCombinations = new List<ElementCombination>();
            foreach (ElementCombination cmb in combinations)
            {
                if (cmb.HasNewElement())
                {
                    newElementCombinations.Add(cmb);
                }
            }

            foreach(ElementCombination cmb in newElementCombinations)
            {
                if (cmb.componentA.IsOpen() && cmb.componentB.IsOpen())
                {
                    anyInUnion = true;
                    break;
                }
            }

            if(newElementCombinations.Count > 0 && !anyInUnion)
            {
                newBorder = ElementBorderType.DashedGreen;
            }

        }

        elementBorderController.ChangeBorder(newBorder);
    }

    #endregion

    /// <summary>
    /// Stores the element and all three border flags, which default to false, then rebuilds the
    /// picture, caption, back, frame and border.
    /// </summary>
    public void SetElement(Element newElement, bool borderNoReaction = false, bool borderLastElement = false, bool borderNoDuplicates = false)
    {
        element = newElement;
        enabledBorderNoReaction = borderNoReaction;
        enabledBorderLastElement = borderLastElement;
        enabledBorderNoDuplicates = borderNoDuplicates;

        Sprite elementSprite;

        GameObject objectImage = transform.FindChild("Image").gameObject;
        SpriteRenderer imageSprite = objectImage.GetComponent<SpriteRenderer>();
        TextMesh text = transform.Find("Back/Text").GetComponent<TextMesh>();

        if (element != null)
        {
            string uri = element.Picture.Replace(".png", string.Empty);
            elementSprite = ImagesController.Instance.GetSpriteByName(uri);

            // The picture is scaled uniformly to fit inside a 30 × 22.5 box. For example, a 60 ×
            // 30 sprite gives widthScale 0.5 and heightScale 0.75; the minimum, 0.5, yields 30 ×
            // 15.
            Vector2 maxSize = new Vector2(30f, 22.5f);

            float heightScale = maxSize.y / elementSprite.bounds.size.y;
            float widthScale = maxSize.x / elementSprite.bounds.size.x;
            float scale = Mathf.Min(widthScale, heightScale);

            // текст
            text.text = element.Caption;

            // обводка
            updateBorder();

            // размер
            objectImage.transform.localScale = new Vector2(scale, scale);

            // Re-enables the back and frame that a null element turns off.
            transform.FindChild("Back").GetComponent<SpriteRenderer>().enabled = true;
            transform.FindChild("Frame").GetComponent<SpriteRenderer>().enabled = true;

        }
        else
        {
            elementSprite = ImagesController.Instance.GetSpriteFromSheet("ui", "unknown");
            text.text = string.Empty;

            // A null element shows the "unknown" sprite with back and frame hidden; a later element
            // enables them again.
            SpriteRenderer backSprite = transform.FindChild("Back").GetComponent<SpriteRenderer>();
            SpriteRenderer frameSprite = transform.FindChild("Frame").GetComponent<SpriteRenderer>();
            backSprite.enabled = false;
            frameSprite.enabled = false;

            elementBorderController.ChangeBorder(ElementBorderType.Empty);
        }

        imageSprite.sprite = elementSprite;
    }

    #region mesh text
    /// <summary>
    /// Copies the Back renderer's sorting layer onto the caption's text mesh so both draw on the
    /// same layer. It must run again after every change to Back's layer, as BringToFront and
    /// BringToBack do.
    /// </summary>
    private void fixTextMeshZIndex()
    {
        GameObject txt = transform.FindChild("Back/Text").gameObject;
        txt.GetComponent<Renderer>().sortingLayerID = txt.transform.parent.GetComponent<Renderer>().sortingLayerID;
    }
    #endregion

    /// <summary>
    /// Moves Back, Frame and Image to "Group Front" so a dragged tile draws over the others. The
    /// Border child's layer is not changed.
    /// </summary>
    public void BringToFront()
    {
        transform.FindChild("Back").GetComponent<SpriteRenderer>().sortingLayerName = "Group Front";
        transform.FindChild("Frame").GetComponent<SpriteRenderer>().sortingLayerName = "Group Front";
        transform.FindChild("Image").GetComponent<SpriteRenderer>().sortingLayerName = "Group Front";

        fixTextMeshZIndex();
    }

    private void BringToBack()
    {
        transform.FindChild("Back").GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        transform.FindChild("Frame").GetComponent<SpriteRenderer>().sortingLayerName = "Default";
        transform.FindChild("Image").GetComponent<SpriteRenderer>().sortingLayerName = "Default";

        fixTextMeshZIndex();
    }

    public override string ToString()
    {
        string elementTitle = Element == null ? "no" : Element.Caption;
        return "ElementController element " + elementTitle;
    }

    public delegate bool SelectElementHandler(ElementController element);
    public delegate void ReactionEndHandler();
    public delegate void StartDraggingHandler(ElementController element);
    public delegate void EndDraggingHandler(ElementController srcElement, ElementController dropTarget);
}
