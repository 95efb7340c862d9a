/*
 * Fills a result screen that shows two combined components on the left and right, a caption, and a
 * pager of result cells. SetComponent fills one side at a time. SetResult adds one ResultCell to
 * the pager for each result it is given. All setters return this for chaining.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ResultCombinationComponent
{
    public Image Image;
    public Text Text;
}

public class ResultCombination : MonoBehaviour
{
    public ResultCombinationComponent Left, Right;
    public Pager Pager;

    public Text Caption;

    public ResultCombination SetCaption(string caption)
    {
        Caption.SetText(caption);
        return this;
    }


    /// <summary>
    /// Cells are appended in the order of the arguments. An empty call adds no cells, and repeated
    /// calls keep adding to the cells already in the pager.
    /// </summary>
    public ResultCombination SetResult(params ResultComponent[] results)
    {
        foreach (var item in results)
        {
            // Every added cell has its group part turned on before the group and element fields
            // are copied from the result.
            Pager.AddCell<ResultCell>()
                .SetActiveGroup(true)
                .SetImageGroup(item.ImageGroup)
                .SetTitleGroup(item.TitleGroup)
                .SetTitleElement(item.TitleElement)
                .SetImageElement(item.ImageElement)
                .SetBriefElement(item.BriefElement);
        }
        return this;
    }

    public ResultCombination SetComponent(Component component, Side side)
    {
        switch (side)
        {
            case Side.Left:
                Left.Image.SetSprite(component.Image, true);
                Left.Text.SetText(component.Title);
                break;
            case Side.Right:
                Right.Image.SetSprite(component.Image, true);
                Right.Text.SetText(component.Title);
                break;
            // Only Left and Right are handled; any other Side value throws, and then neither side
            // is changed.
            default:
                throw new ArgumentOutOfRangeException("side", side, null);
        }
        return this;
    }

    public struct Component
    {
        public string Image;
        public string Title;
    }

    /// <summary>
    /// Holds sprite names and texts; SetResult passes these strings to the matching ResultCell
    /// setters.
    /// </summary>
    public struct ResultComponent
    {
        public string ImageGroup, TitleGroup, ImageElement, TitleElement, BriefElement;
    }
}
