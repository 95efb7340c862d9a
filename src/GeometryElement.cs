/*
 * Lays out up to ten elements from a table of left-side positions and negates x for the right
 * side. Scale is a fixed 0.45 and there is no rotation. Subclasses swap the table by overriding
 * GetPositionbyIndex.
 */
using UnityEngine;

public class GeometryElement : IGeometry
{
	protected readonly Side Side;

	private readonly Vector2[] _positions = new Vector2[]
	{
		new Vector2 { x = -8.3f, y = 9.3f },
		new Vector2 { x = -8.3f, y = -3.38f },
		new Vector2 { x = -8.3f, y = 21.98f },
		new Vector2 { x = -8.3f, y = -16.06f },
		new Vector2 { x = -8.3f, y = 34.67f },
		new Vector2 { x = -8.3f, y = -28.4f },
		new Vector2 { x = -23.5f, y = 34.67f },
		new Vector2 { x = -23.5f, y = 21.98f },
		new Vector2 { x = -23.5f, y = -16.06f },
		new Vector2 { x = -23.5f, y = -28.4f }
	};

	public GeometryElement(Side side)
	{
		this.Side = side;
	}

	protected virtual Vector2 GetPositionbyIndex(int index)
	{
		// An index past the table falls back to the origin; a negative index still reaches the
		// array and throws.
		if (this._positions.Length <= index)
		{
			return Vector3.zero;
		}
		return this._positions[index];
	}

	public virtual Vector3 GetTranslateAtIndex(int index)
	{
		Vector2 positionbyIndex = this.GetPositionbyIndex(index);
		// Example: index 6 on Right reads (-23.5, 34.67) and gives (23.5, 34.67, 0); z is always
		// 0.
		return new Vector3
		{
			x = (this.Side != Side.Left) ? (-positionbyIndex.x) : positionbyIndex.x,
			y = positionbyIndex.y
		};
	}

	public Vector3 GetScaleAtIndex(int index)
	{
		return new Vector3(0.45f, 0.45f, 0.45f);
	}

	public Quaternion GetRotateAtIndex(int index)
	{
		return Quaternion.identity;
	}

	public int GetIndexElementAtPoint(Vector3 point)
	{
		return -1;
	}
}
