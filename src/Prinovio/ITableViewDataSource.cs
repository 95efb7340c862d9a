namespace Prinovio
{
	/// <summary>
	/// The sections and rows of a table, each row's height and the cell that shows it.
	/// </summary>
	public interface ITableViewDataSource
	{
		int GetNumberOfSections(TableView tableView);

		int GetNumberOfRowsForTableView(TableView tableView, int section);

		float GetHeightForRowInTableView(TableView tableView, IndexPath indexPath);

		TableViewCell GetCellForRowInTableView(TableView tableView, IndexPath indexPath);
	}
}
