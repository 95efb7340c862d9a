/*
 * Button for one segment: a click plays the menu sound and passes its SegmentControl to
 * OnPointerClick instead of calling OnClick.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BarItemSegment : ButtonBehaviour
{
	public SegmentControl SegmentControl;

	public event Action<SegmentControl> OnPointerClick = delegate { };

    public override void TaskOnClick()
	{
		AudioFxSound.Instance.Play("menu_click");

		this.OnPointerClick(this.SegmentControl);
	}
}
