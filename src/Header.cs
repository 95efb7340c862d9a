/*
 * Sets a header Label's text and returns itself for chaining.
 */
using UnityEngine;
using UnityEngine.UI;

public class Header : MonoBehaviour
{
	public Text Label;

	public Header SetText(string text)
	{
		this.Label.SetText(text);
		return this;
	}
}
