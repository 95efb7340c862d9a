/*
 * Table cell that shows one index letter in its Label.
 */
using Prinovio;
using UnityEngine.UI;

public class GlossaryCharCell : TableViewCell
{
	public Text Label;
}
