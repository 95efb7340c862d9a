/*
 * Lays out bar items horizontally. AddItem parents an item under this bar without keeping its
 * world position and links the item back to the bar. SetTitle creates the title item on first use,
 * then updates its text and adds it again. ItemSpacing reads and writes the layout group's
 * spacing.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HorizontalLayoutGroup))]
[RequireComponent(typeof(CanvasGroup))]
public class NavigationBar : MonoBehaviour, IToolbar
{
    public BarItemText Title { get; private set;}
    public NavigationController NavigationController { get; set;}

    public float ItemSpacing
    {
        get { return GetComponent<HorizontalLayoutGroup>().spacing; }
        set { GetComponent<HorizontalLayoutGroup>().spacing = value; }
    }
        
    public void SetTitle(string title)
    {
        if(Title == null)
        {
            // Created only once; later calls reuse the same title item.
            Title = (BarItemText) BarItem.Create(BarItemType.Title, string.Empty);
        }

        Title.Label.SetText(title);
        AddItem(Title);
    }

    public NavigationBar AddItem(BarItem item)
    {
        item.NavigationBar = this;
        item.transform.SetParent(transform, false);
        return this;
    }

    public NavigationBar SetItemSpacing(float value)
    {
        ItemSpacing = value;
        return this;
    }
}
