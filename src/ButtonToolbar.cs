using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HorizontalLayoutGroup), typeof(CanvasGroup))]
public class ButtonToolbar : MonoBehaviour, IToolbar
{
	public NavigationController NavigationController { get; set; }
	public int Count;

	public float ItemSpacing
	{
		get { return this.GetComponent<HorizontalLayoutGroup>().spacing; }
		set { this.GetComponent<HorizontalLayoutGroup>().spacing = value; }
	}

	/// <summary>
	/// When visible is false the item is destroyed instead of added, so callers can chain
	/// optional items. Count and the frames stay unchanged.
	/// </summary>
	public virtual ButtonToolbar AddItem(ToolbarItem item, bool visible = true)
	{
		if (!visible)
		{
			Destroy(item.gameObject);

			return this;
		}

		item.transform.SetParent(this.transform, false);
		// Count only ever goes up; nothing here removes items or lowers it.
		this.Count++;

		return this;
	}
}
