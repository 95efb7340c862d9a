/*
 * Table cell for recipes with one result; TimelineTable fills its Rows by index.
 */
using System.Collections.Generic;
using Prinovio;

public class TimelineCell : TableViewCell
{
	public List<TimelineRow> Rows = new List<TimelineRow>();

	public TimelineCell()
	{
	}
}
