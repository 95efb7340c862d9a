/*
 * Tip panel with a caption and a pager; SetResult adds one ResultCell page per result, and both
 * setters return this so calls chain.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipElement : MonoBehaviour
{
	public struct Result
	{
		public string ImageElement;

		public string TitleElement;

		public string BriefElement;
	}

	public Pager Pager;

	public Text Caption;

	public TipElement()
	{
	}

	public TipElement SetCaption(string caption)
	{
		Caption.SetText(caption);
		return this;
	}

	public TipElement SetResult(params Result[] results)
	{
		foreach (var result in results)
		{
			// Each new cell starts with its group display turned off.
			Pager.AddCell<ResultCell>(null)
				.SetActiveGroup(false)
				.SetTitleElement(result.TitleElement)
				.SetImageElement(result.ImageElement)
				.SetBriefElement(result.BriefElement);
		}
		return this;
	}
}
