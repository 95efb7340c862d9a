namespace Prinovio
{
	/// <summary>
	/// Told when the player taps a row.
	/// </summary>
	public interface ITableViewDelegate
	{
		void DidSelectRowAt(TableView tableView, IndexPath indexPath);
	}
}
