/*
 * Group geometry with a fixed 0.5 scale instead of the layout's scale, and every position lowered
 * by 3 units. Since scale is virtual, it also sizes the cells and bounds used in Measure.
 */
using UnityEngine;

public class GeometryGroupIPhoneX : GeometryGroup
{
	public GeometryGroupIPhoneX(Side side) : base(side)
	{
	}

	public override Vector3 GetTranslateAtIndex(int index)
	{
		Vector3 translateAtIndex = base.GetTranslateAtIndex(index);
		translateAtIndex.y -= 3f;
		return translateAtIndex;
	}

	public override Vector3 GetScaleAtIndex(int index)
	{
		return new Vector3
		{
			x = 0.5f,
			y = 0.5f
		};
	}
}
