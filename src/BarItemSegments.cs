/*
 * Builds a row of clickable segment labels and slides a Handler marker under the selected one.
 * SetSegments clones ReusableSegment for each segment, stores each clone's RectTransform under its
 * KeyCode and selects the first. A click goes through HandlerSelectedSegment to SetSelected, then
 * to OnUserChange. SetSelected starts a coroutine that moves Handler to the stored position after
 * layout, or hides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BarItemSegments : BarItem
{
	public RectTransform Handler;
	public RectTransform Content;
	public Text ReusableSegment;

	public event Action<SegmentControl> OnUserChange = delegate { };

    public SegmentControl[] Segments { get; private set; }

	public string Selected { get; private set; }

	private readonly Dictionary<string, RectTransform> _positions = new Dictionary<string, RectTransform>();

	public void ClearSegments()
	{
		this.Segments = null;
		this.Content.RemoveAllChild();
		this.SetSelected(null);
	}

	public void SetSegments(SegmentControl[] segments)
	{
		// An empty array returns early, so the previous segments and selection stay in place.
		if (segments.Length == 0)
		{
			return;
		}

		this.Segments = segments;

		this.Content.RemoveAllChild();
		this._positions.Clear();
		foreach (SegmentControl segment in this.Segments)
		{
            var item = Instantiate(ReusableSegment);
            item.name = segment.KeyCode;
			
			// Dictionary.Add throws on a repeated KeyCode, so keys must be distinct within one
			// call.
			_positions.Add(segment.KeyCode, item.rectTransform);

			var barItemSegment = item.gameObject.AddComponent<BarItemSegment>();
			barItemSegment.SegmentControl = segment;
			barItemSegment.OnPointerClick += this.HandlerSelectedSegment;

			item.SetText(segment.Label);
			item.rectTransform.SetParent(this.Content, false);
		}

		this.SetSelected(this.Segments.First().KeyCode);
	}

	private void HandlerSelectedSegment(SegmentControl segmentControl)
	{
		AudioFxSound.Instance.Play("menu_click");

		this.SetSelected(segmentControl.KeyCode);
		this.OnUserChange(segmentControl);
	}

	public void SetSelected(string key)
	{
		this.Selected = key;
		// Unity cannot start a coroutine on an inactive object, so while hidden only Selected is
		// stored and Handler stays where it was.
		if (this.gameObject.activeInHierarchy)
		{
			StartCoroutine(this.UpdatePositionHandler());
		}
	}

	private IEnumerator UpdatePositionHandler(bool animated = true)
	{
		// Waiting for the end of the frame and then forcing a rebuild lets the layout place the
		// new labels before their anchoredPosition is read.
		yield return new WaitForEndOfFrame();
		RectTransform position;
		if (this.Selected != null && this._positions.TryGetValue(this.Selected, out position))
		{
			LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)this.transform);
			yield return this.Handler.DOAnchorPos(position.anchoredPosition, animated ? 0.3f : 0).WaitForCompletion();
			this.Handler.gameObject.SetActive(true);
		}
		else
		{
			this.Handler.gameObject.SetActive(false);
		}
	}
}
