/*
 * Toolbar with zero item spacing that, after each added item, shows SingleFrame for one item,
 * DoubleFrame for two, and neither otherwise.
 */
using UnityEngine;

public class BorderButtonToolbar : ButtonToolbar
{
	public GameObject SingleFrame;
	public GameObject DoubleFrame;

	public void Awake()
    {
        ItemSpacing = 0;
        SingleFrame.SetActive(false);
		DoubleFrame.SetActive(false);
	}

	public override ButtonToolbar AddItem(ToolbarItem item, bool visible = true)
	{
		base.AddItem(item, visible);
		this.SingleFrame.SetActive(this.Count == 1);
		this.DoubleFrame.SetActive(this.Count == 2);

		return this;
	}
}
