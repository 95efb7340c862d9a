/*
 * Shows opened/total counts for elements and groups and can set the padding of the bar's layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusBar : MonoBehaviour
{
    public Text Elements;
    public Text Groups;

    public StatusBar SetElements(int opened, int amount)
    {
        // For example, opened 3 and amount 10 displays "3/10".
        Elements.SetFormat("{0}/{1}", opened, amount);
        return this;
    }

    public StatusBar SetGroups(int opened, int amount)
    {
        Groups.SetFormat("{0}/{1}", opened, amount);
        return this;
    }

    public StatusBar SetMargin(RectOffset margin)
    {
        var layout = transform.GetComponent<LayoutGroup>();
        // When there is no LayoutGroup on this object, the margin is ignored and nothing changes.
        if (layout != null)
        {
            layout.padding = margin;
        }
        return this;
    }
}
