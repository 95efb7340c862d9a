/*
 * Bar item that shows plain text through its Label.
 */
using UnityEngine.UI;

public class BarItemText : BarItem
{
	public Text Label;
}
