/*
 * Gives the combination element a fixed per-side spot, mirrored in x at (±11.5, 50.4), with unit
 * scale and no rotation for every index.
 */
using System;
using UnityEngine;

public class GeometryCombination : IGeometry
{
	private static readonly Vector2 CombinationElementLeft = new Vector2(-11.5f, 50.4f);

	private static readonly Vector2 CombinationElementRight = new Vector2(11.5f, 50.4f);

	protected readonly Side Side;

	public GeometryCombination(Side side)
	{
		this.Side = side;
	}

	public Vector3 GetScaleAtIndex(int index)
	{
		return Vector3.one;
	}

	public Quaternion GetRotateAtIndex(int index)
	{
		return Quaternion.identity;
	}

	public Vector3 GetTranslateAtIndex(int index)
	{
		// Sides other than Left and Right throw.
		switch (this.Side)
		{
		case Side.Left:
			return GeometryCombination.CombinationElementLeft;
		case Side.Right:
			return GeometryCombination.CombinationElementRight;
		default:
			throw new ArgumentOutOfRangeException();
		}
	}
}
