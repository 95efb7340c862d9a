/*
 * Places the active group at one fixed spot per side, mirrored in x at ±23.9 and y = 5, for every
 * index. Scale is zero and there is no rotation.
 */
using System;
using UnityEngine;

public class GeometryActive : IGeometry
{
	private static readonly Vector2 ActiveGroupPositionLeft = new Vector2(-23.9f, 5f);

	private static readonly Vector2 ActiveGroupPositionRight = new Vector2(23.9f, 5f);

	protected readonly Side Side;

	public GeometryActive(Side side)
	{
		this.Side = side;
	}

	public virtual Vector3 GetScaleAtIndex(int index)
	{
		return Vector3.zero;
	}

	public virtual Quaternion GetRotateAtIndex(int index)
	{
		return Quaternion.identity;
	}

	public virtual Vector3 GetTranslateAtIndex(int index)
	{
		// Any Side value other than Left or Right throws.
		switch (this.Side)
		{
		case Side.Left:
			return GeometryActive.ActiveGroupPositionLeft;
		case Side.Right:
			return GeometryActive.ActiveGroupPositionRight;
		default:
			throw new ArgumentOutOfRangeException();
		}
	}
}
