/*
 * Turns transaction history into a flat list of timeline entries and serves that list to the base
 * table view as its own data source. InitWith groups transactions with a positive recipe hash by
 * their Time key, which is read as a day number, newest day first. For each day it adds a date
 * header and then one entry for each distinct recipe. The table then asks for heights and cells by
 * row index. Cells are reused from the pool or copied from the prefab fields, and each row view
 * gets its data plus a click handler that raises OnSelectedElement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Prinovio;

public class TimelineTable : TableView, ITableViewDataSource
{
    public TimelineCell ReusableCell;
    public TimelineDateCell ReusableDateCell;
    public TimelineDoubleCell ReusableDoubleCell;
    /// <summary>
    /// Starts with an empty delegate, so HandlerSelectElement can invoke the event without a null
    /// check.
    /// </summary>
    public event Action<ComponentElement> OnSelectedElement = delegate { };

    /// <summary>
    /// Holds entries in display order, each date header followed by that day's recipes; a table row
    /// index maps directly into this list.
    /// </summary>
    private readonly List<TimelineDataCell> _dataSource = new List<TimelineDataCell>();

    #region TimelineDataSource
    internal class TimelineDataCell
    {
        public TimelineDataCellType CellType;

        /// <summary>
        /// A day count since 1970, as FormatDate reads it.
        /// </summary>
        public long Date;
        /// <summary>
        /// Null for date headers; for recipes, one row per result element, all sharing the same A
        /// and B.
        /// </summary>
        public List<TimelineRow.TimelineDataRow> Rows;
    }

    internal enum TimelineDataCellType
    {
        Date,
        SingleResult,
        DoubleResult
    }
    #endregion

    #region public
    /// <summary>
    /// Appends to _dataSource without clearing it, so a second call adds every entry again.
    /// </summary>
    public TimelineTable InitWith(List<HistoryContainer.Transaction> history)
    { 
        // Drops transactions whose Recipe is 0 or less; for example, days 19000 and 19001 produce
        // the 19001 header first.
        var groupedByDays = history
            .Where(x => x.Recipe > 0)
            .GroupBy(x => x.Time, z => z.Recipe)
            .OrderByDescending(x => x.Key);

        foreach (var singleDay in groupedByDays)
        {
            _dataSource.Add(new TimelineDataCell
            {
                Date = singleDay.Key,
                CellType = TimelineDataCellType.Date
            });
            // Distinct keeps one entry per recipe per day, however often it was crafted.
            foreach (var recipeHash in singleDay.Distinct())
            {
                var recipe = Game.DataSet.GetRecipeByHash(recipeHash);

                var elementA = Game.DataSet.GetElementById(recipe.a);
                var elementB = Game.DataSet.GetElementById(recipe.b);

                var results = recipe.results.Select(Game.DataSet.GetElementById);

                // Picks SingleResult only when recipe.Count is exactly 1; any other count gives
                // DoubleResult.
                var dataCell = new TimelineDataCell
                {
                    Date =  singleDay.Key,
                    Rows =results.Select(elementC => new TimelineRow.TimelineDataRow
                    {
                        ElementA = elementA,
                        ElementB = elementB,
                        ElementC = elementC
                    }).ToList(),
                    CellType = recipe.Count == 1 ? TimelineDataCellType.SingleResult : TimelineDataCellType.DoubleResult
                };

                _dataSource.Add(dataCell);
            }
        }

        // Registers as data source only after the list is complete.
        DataSource = this;
        return this;
    }
    

    /// <summary>
    /// Adds to the existing subscribers rather than replacing them.
    /// </summary>
    public TimelineTable SetSelectedElement(Action<ComponentElement> action)
    {
        OnSelectedElement += action;
        return this;
    }
    #endregion

    #region private
    /// <summary>
    /// Compares with today's day number, which is TimeUtils.Now divided by 86,400,000 ms per day.
    /// Returns localization keys for today and yesterday, and a short current-culture date for
    /// anything else.
    /// </summary>
    public string FormatDate(long day)
    {
        var today = TimeUtils.Now / 86400000L;
        
        if (today == day)
        {
            return "@screen.glossary.history.today";
        }
        if (today == day + 1)
        {
            return "@screen.glossary.history.yesterday";
        }
        
        // For example, day 0 gives Jan1St1970 itself.
        return TimeUtils.Jan1St1970.AddDays(day).ToString("d", CultureInfo.CurrentCulture);
    }
    #endregion

    #region ITableViewDataSource

    public int GetNumberOfSections(TableView tableView)
    {
        // Every entry lives in this single section, so the section argument is ignored below.
        return 1;
    }

    public int GetNumberOfRowsForTableView(TableView tableView, int section)
    {
        return _dataSource.Count;
    }

    public float GetHeightForRowInTableView(TableView tableView, IndexPath indexPath)
    {
        // Heights are fixed per entry type, and the row index reads _dataSource directly.
        var cellInfo = _dataSource[indexPath.Row];

        switch (cellInfo.CellType)
        {
            case TimelineDataCellType.Date:
                return 50;
            case TimelineDataCellType.SingleResult:
                return 172;
            case TimelineDataCellType.DoubleResult:
                return 370;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public TableViewCell GetCellForRowInTableView(TableView tableView, IndexPath indexPath)
    {
        var cellInfo = _dataSource[indexPath.Row];

        switch (cellInfo.CellType)
        {
            case TimelineDataCellType.Date:
                // If the pool has no cell under this identifier, or the cell is of another type,
                // the as cast yields null and the prefab is instantiated.
                TimelineDateCell dateCell = tableView.GetReusableCell(ReusableDateCell.ReuseIdentifier) as TimelineDateCell ??
                Instantiate(ReusableDateCell);
                dateCell.Label.SetText(FormatDate(cellInfo.Date));
                return dateCell;

            case TimelineDataCellType.SingleResult:
                TimelineCell cell = tableView.GetReusableCell(ReusableCell.ReuseIdentifier) as TimelineCell ??Instantiate(ReusableCell);
                // The cell's Rows must have at least as many entries as the data has rows, or
                // indexing throws; null slots are skipped.
                for (var index = 0; index < cellInfo.Rows.Count; index++)
                {
                    var row = cellInfo.Rows[index];
                    var rowView = cell.Rows[index];
                    if (rowView == null)
                    {
                        continue;
                    }
                    rowView.Data = row;
                    // Assigns rather than adds the handler, so a reused cell does not pile up
                    // handlers.
                    rowView.OnPointClickHandler = HandlerSelectElement;
                    
                }
                return cell;

            case TimelineDataCellType.DoubleResult:
                TimelineDoubleCell cellDouble = tableView.GetReusableCell(ReusableDoubleCell.ReuseIdentifier) as TimelineDoubleCell ??Instantiate(ReusableDoubleCell);
                for (var index = 0; index < cellInfo.Rows.Count; index++)
                {
                    var row = cellInfo.Rows[index];
                    var rowView = cellDouble.Rows[index];
                    if (rowView == null)
                    {
                        continue;
                    }
                    rowView.Data = row;
                    rowView.OnPointClickHandler = HandlerSelectElement;
                }
                return cellDouble;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Forwards row clicks to every subscriber of OnSelectedElement.
    /// </summary>
    private void HandlerSelectElement(ComponentElement element)
    {
        OnSelectedElement(element);
    }
    #endregion
}
