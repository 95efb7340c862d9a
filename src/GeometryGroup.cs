/*
 * Arranges groups on a hex grid chosen by group count, then shifts the whole block to one side of
 * the screen. Measure must run first: it fetches the layout and computes _offset. Before that,
 * translation returns zero and GetScaleAtIndex has no layout to read. Each cell's position comes
 * from its column q times the hex width, plus half a width on odd rows. Row r steps the cell down
 * by Height1 + Height2.
 */
using System;
using UnityEngine;
using System.Linq;

public class GeometryGroup : IGeometry
{
	/// <summary>
	/// Hex cell size; multiplying by a scale vector scales Width by x and both heights by y.
	/// </summary>
	internal struct Hex
	{
		public float Width;

		public float Height1;

		public float Height2;

		public static GeometryGroup.Hex operator *(GeometryGroup.Hex c1, Vector3 c2)
		{
			return new GeometryGroup.Hex
			{
				Width = c1.Width * c2.x,
				Height1 = c1.Height1 * c2.y,
				Height2 = c1.Height2 * c2.y
			};
		}
	}

	private readonly Side _side;

	private HexPositions.ItemSchema _layout;

	private Vector3 _offset;

	private readonly GeometryGroup.Hex _hexParameter = new GeometryGroup.Hex
	{
		Width = 25.4f,
		Height1 = 7.2f,
		Height2 = 14.9f
	};

	public GeometryGroup(Side side)
	{
		this._side = side;
	}

	public virtual void Measure(int count)
	{
		// A count below 1 is matched as 1, but GetBounds still receives the raw count.
		this._layout = Game.HexPositions.GetMatchedLayout(Math.Max(count, 1));
		if (this._layout == null)
		{
			return;
		}
		// An orthographic camera sees 2 × orthographicSize vertically, and that times aspect
		// horizontally.
		float orthographicSize = Camera.main.orthographicSize;
		Vector2 screenSize = new Vector2
		{
			y = orthographicSize * 2f,
			x = orthographicSize * 2f * Camera.main.aspect
		};
		Bounds bounds = this.GetBounds(count);
		// Moves the block's bounds centre onto the origin.
		Vector3 centering = -bounds.center;
		Vector2 gap = new Vector2
		{
			x = screenSize.x / 4f - bounds.extents.x
		};
		Vector3 sideShift = new Vector3
		{
			x = ((this._side == Side.Left) ? (-bounds.extents.x - this._layout.offsetRight - gap.x) : (bounds.extents.x + this._layout.offsetRight + gap.x)),
			y = this._layout.offsetTop
		};
		this._offset = centering + sideShift;
	}

	private Vector3 GetTranslateAtIndex(int index, Vector3 offset)
	{
		if (this._layout == null)
		{
			return Vector3.zero;
		}
		// The index must lie within the layout's positions list.
		HexPositions.PositionInLayout positionInLayout = this._layout.positions[index];
		GeometryGroup.Hex hex = this._hexParameter * this.GetScaleAtIndex(index);
		return new Vector3
		{
			x = positionInLayout.q * hex.Width + (positionInLayout.r % 2) * hex.Width / 2f,
			y = -1f * (hex.Height1 + hex.Height2) * positionInLayout.r
		} + offset;
	}

	public virtual Vector3 GetTranslateAtIndex(int index)
	{
		return this.GetTranslateAtIndex(index, this._offset);
	}

	public virtual Vector3 GetScaleAtIndex(int index)
	{
		return new Vector3
		{
			x = this._layout.scale,
			y = this._layout.scale
		};
	}

	public virtual Quaternion GetRotateAtIndex(int index)
	{
		return Quaternion.identity;
	}

	private Bounds GetBoundsAtindex(int index)
	{
		GeometryGroup.Hex hex = this._hexParameter * this.GetScaleAtIndex(index);
		// Full hex height is two Height1 slopes plus the Height2 side. The centre uses a zero
		// offset, so these bounds are in raw layout space.
		return new Bounds
		{
			center = this.GetTranslateAtIndex(index, Vector3.zero),
			size = new Vector3
			{
				x = hex.Width,
				y = hex.Height1 * 2f + hex.Height2
			}
		};
	}

	private Bounds GetBounds(int count)
	{
		// The seed is a 1×1 box at the origin, so the origin is always inside the result; a count
		// of 0 returns just that box.
		return Enumerable.Range(0, count).Aggregate(new Bounds(Vector3.zero, Vector3.one), delegate(Bounds acc, int x)
		{
			acc.Encapsulate(this.GetBoundsAtindex(x));
			return acc;
		});
	}
}
