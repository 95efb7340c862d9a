/*
 * Table cell for recipes with several results; TimelineTable fills its Rows by index.
 */
using System.Collections.Generic;
using Prinovio;

public class TimelineDoubleCell : TableViewCell
{
	public List<TimelineRow> Rows = new List<TimelineRow>();

	public TimelineDoubleCell()
	{
	}
}
