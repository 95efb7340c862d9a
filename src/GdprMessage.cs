/*
 * Holds a Text reference and sets its content, returning itself for chaining.
 */
using UnityEngine;
using UnityEngine.UI;

public class GdprMessage : MonoBehaviour
{
	public Text Message;
	
	public GdprMessage SetMessage(string text)
	{
		this.Message.SetText(text);
		return this;
	}
}
