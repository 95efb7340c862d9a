/*
 * Moves the base active-group position 3 units toward the centre: Left -23.9 becomes -20.9, and
 * Right 23.9 becomes 20.9.
 */
using UnityEngine;

public class GeometryActiveIPhoneX : GeometryActive
{
	public GeometryActiveIPhoneX(Side side) : base(side)
	{
	}

	public override Vector3 GetTranslateAtIndex(int index)
	{
		Vector3 translateAtIndex = base.GetTranslateAtIndex(index);
		translateAtIndex.x += ((this.Side != Side.Left) ? -3f : 3f);
		return translateAtIndex;
	}
}
