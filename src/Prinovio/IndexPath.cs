namespace Prinovio
{
	/// <summary>
	/// A row of a table section.
	/// </summary>
	public struct IndexPath
	{
		public int Section;

		public int Row;

		public IndexPath(int section, int row)
		{
			Section = section;
			Row = row;
		}
	}
}
