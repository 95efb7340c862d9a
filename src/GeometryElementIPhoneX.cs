/*
 * Uses the same ten-slot element layout with the columns pulled toward the centre: -6.8 and -20.5
 * instead of -8.3 and -23.5. The y values are unchanged. Mirroring and scale still come from
 * GeometryElement.
 */
using UnityEngine;

public class GeometryElementIPhoneX : GeometryElement
{
	private readonly Vector2[] _positionsIphoneX = new Vector2[]
	{
		new Vector2 { x = -6.8f, y = 9.3f },
		new Vector2 { x = -6.8f, y = -3.38f },
		new Vector2 { x = -6.8f, y = 21.98f },
		new Vector2 { x = -6.8f, y = -16.06f },
		new Vector2 { x = -6.8f, y = 34.67f },
		new Vector2 { x = -6.8f, y = -28.4f },
		new Vector2 { x = -20.5f, y = 34.67f },
		new Vector2 { x = -20.5f, y = 21.98f },
		new Vector2 { x = -20.5f, y = -16.06f },
		new Vector2 { x = -20.5f, y = -28.4f }
	};

	public GeometryElementIPhoneX(Side side) : base(side)
	{
	}

	protected override Vector2 GetPositionbyIndex(int index)
	{
		// The bound check uses this table's length, with the same fallback to the origin.
		if (this._positionsIphoneX.Length <= index)
		{
			return Vector3.zero;
		}
		return this._positionsIphoneX[index];
	}
}
