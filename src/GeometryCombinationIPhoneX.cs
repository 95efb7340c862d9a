/// <summary>
/// Identical to GeometryCombination; it overrides nothing, so the positions match.
/// </summary>
public class GeometryCombinationIPhoneX : GeometryCombination
{
	public GeometryCombinationIPhoneX(Side side) : base(side)
	{
	}
}
