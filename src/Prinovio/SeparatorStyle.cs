namespace Prinovio
{
	/// <summary>
	/// The line under a cell: none, or one across the whole cell.
	/// </summary>
	public enum SeparatorStyle
	{
		None,
		LineStretch
	}
}
