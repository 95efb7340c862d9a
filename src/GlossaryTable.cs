/*
 * Alphabetical glossary list. InitWith groups elements by the first letter of their localized
 * name, sorts the groups, and flattens them into one row list in which each letter header is
 * followed by its elements. The table acts as its own data source and delegate, with one section
 * whose rows map one-to-one to that list. Selecting a row raises the element event or the letter
 * event, and MoveToChar scrolls to a letter's header. InitWith must run before the table asks for
 * rows, and a second call appends rather than clearing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prinovio;
using UnityEngine;
using UnityEngine.UI;

public class GlossaryTable : TableView, ITableViewDataSource, ITableViewDelegate
{
	internal enum GlossaryDataCellType
	{
		Element,
		Char
	}

	/// <summary>
	/// One row entry; element rows also keep their letter in Char.
	/// </summary>
	internal class GlossaryDataCell
	{
		public char Char;

		public ComponentElement Element;

		public GlossaryTable.GlossaryDataCellType CellType;

		public SeparatorStyle SeparatorStyle = SeparatorStyle.None;
	}

	public GlossaryCharCell ReusableCharCell;

	public GlossaryElementCell ReusableElementCell;

	private readonly List<GlossaryTable.GlossaryDataCell> _dataSource = new List<GlossaryTable.GlossaryDataCell>();

	/// <summary>
	/// Letters that have a header row; HasAvailableChar reads this set.
	/// </summary>
	private readonly HashSet<char> _allChars = new HashSet<char>();

	/// <summary>
	/// Starts with an empty handler so Invoke works before anyone subscribes.
	/// </summary>
	public event Action<ComponentElement> OnSelectedElement = delegate { };

	public event Action<char> OnSelectedChar = delegate { };

	public GlossaryTable InitWith(List<ComponentElement> elements)
	{
		// Char ordering is by code value, so '#' comes before letters, 'B' before 'a', and 'É'
		// after 'z'.
		IOrderedEnumerable<IGrouping<char, ComponentElement>> groups = elements.GroupBy<ComponentElement, char>(GlossaryTable.GetIndexChar).OrderBy((IGrouping<char, ComponentElement> x) => x.Key);
		foreach (IGrouping<char, ComponentElement> group in groups)
		{
			this._allChars.Add(group.Key);
			this._dataSource.Add(new GlossaryTable.GlossaryDataCell
			{
				Char = group.Key,
				CellType = GlossaryTable.GlossaryDataCellType.Char,
				SeparatorStyle = SeparatorStyle.None
			});
			foreach (ComponentElement element in group)
			{
				this._dataSource.Add(new GlossaryTable.GlossaryDataCell
				{
					Char = group.Key,
					Element = element,
					CellType = GlossaryTable.GlossaryDataCellType.Element,
					SeparatorStyle = SeparatorStyle.LineStretch
				});
			}
			// Every group has at least one element, so this hides the separator under the group's
			// last element, just before the next header.
			this._dataSource.Last<GlossaryTable.GlossaryDataCell>().SeparatorStyle = SeparatorStyle.None;
		}
		this.DataSource = this;
		this.Delegate = this;
		return this;
	}

	public GlossaryTable SetSelectedElementAction(Action<ComponentElement> action)
	{
		// Adds to the existing handlers rather than replacing them.
		this.OnSelectedElement += action;
		return this;
	}

	public GlossaryTable SetSelectedCharAction(Action<char> action)
	{
		this.OnSelectedChar += action;
		return this;
	}

	public bool HasAvailableChar(char ch)
	{
		return this._allChars.Contains(ch);
	}

	public void MoveToChar(char ch)
	{
		// Matches only header rows, never element rows that share the letter.
		int row = this._dataSource.FindIndex((GlossaryTable.GlossaryDataCell x) => x.CellType == GlossaryTable.GlossaryDataCellType.Char && x.Char == ch);
		if (row == -1)
		{
			return;
		}
		this.ScrollY = this.GetScrollYForRow(row, true);
	}

	public int GetNumberOfSections(TableView tableView)
	{
		return 1;
	}

	public int GetNumberOfRowsForTableView(TableView tableView, int section)
	{
		return this._dataSource.Count;
	}

	public float GetHeightForRowInTableView(TableView tableView, IndexPath indexPath)
	{
		GlossaryTable.GlossaryDataCell glossaryDataCell = this._dataSource[indexPath.Row];
		switch (glossaryDataCell.CellType)
		{
		case GlossaryTable.GlossaryDataCellType.Element:
			// Element rows are measured with the template cell at the table's current width;
			// letter rows are a fixed 113.
			return this.ReusableElementCell.MeasurementHeight(((RectTransform)tableView.transform).rect.width, glossaryDataCell.Element.LocalizedName.Localized(), glossaryDataCell.Element.LocalizedFlavor.Localized());
		case GlossaryTable.GlossaryDataCellType.Char:
			return 113f;
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	public TableViewCell GetCellForRowInTableView(TableView tableView, IndexPath indexPath)
	{
		GlossaryTable.GlossaryDataCell glossaryDataCell = this._dataSource[indexPath.Row];
		switch (glossaryDataCell.CellType)
		{
		case GlossaryTable.GlossaryDataCellType.Element:
		{
			// Element cells are always created from the template, unlike letter cells, which are
			// taken from the reuse pool first.
			GlossaryElementCell glossaryElementCell = UnityEngine.Object.Instantiate<GlossaryElementCell>(this.ReusableElementCell);
			glossaryElementCell.Image.SetSprite(glossaryDataCell.Element.PictureKey, true);
			glossaryElementCell.Brief.SetText(glossaryDataCell.Element.LocalizedFlavor);
			glossaryElementCell.Caption.SetText(glossaryDataCell.Element.LocalizedName);
			glossaryElementCell.Separator.SetActive(glossaryDataCell.SeparatorStyle == SeparatorStyle.LineStretch);
			return glossaryElementCell;
		}
		case GlossaryTable.GlossaryDataCellType.Char:
		{
			// The as-cast gives null when the pooled cell is not a GlossaryCharCell, and in that
			// case a new copy of the template is made.
			GlossaryCharCell glossaryCharCell = tableView.GetReusableCell(this.ReusableCharCell.ReuseIdentifier) as GlossaryCharCell ?? UnityEngine.Object.Instantiate<GlossaryCharCell>(this.ReusableCharCell);
			glossaryCharCell.Label.SetText(glossaryDataCell.Char.ToString());
			return glossaryCharCell;
		}
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	public void DidSelectRowAt(TableView tableView, IndexPath indexPath)
	{
		GlossaryTable.GlossaryDataCell glossaryDataCell = this._dataSource[indexPath.Row];
		switch (glossaryDataCell.CellType)
		{
		case GlossaryTable.GlossaryDataCellType.Element:
			this.OnSelectedElement.Invoke(glossaryDataCell.Element);
			return;
		case GlossaryTable.GlossaryDataCellType.Char:
			this.OnSelectedChar.Invoke(glossaryDataCell.Char);
			return;
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// An empty name or a non-letter first character goes under '#': "3D" gives '#', and "Éclair"
	/// gives 'É'.
	/// </summary>
	private static char GetIndexChar(ComponentElement element)
	{
		string name = element.LocalizedName.Localized();
		if (string.IsNullOrEmpty(name))
		{
			return '#';
		}
		char first = name.FirstOrDefault<char>();
		return char.IsLetter(first) ? first : '#';
	}
}
