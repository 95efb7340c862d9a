using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

namespace Prinovio
{
	/// <summary>
	/// A vertical list of rows in sections that has cells only for the rows in view; ScrollY is how
	/// far it is scrolled down. A cell that leaves the view is hidden and kept by its
	/// ReuseIdentifier, where GetReusableCell finds it. Setting DataSource reloads the rows in the
	/// next frame. A tapped cell is reported to Delegate; a drag scrolls.
	/// </summary>
	public class TableView : MonoBehaviour, IDragHandler
	{
		private readonly List<IndexPath> _rows = new List<IndexPath>();
		private readonly List<float> _tops = new List<float> { 0f };
		private readonly Dictionary<int, TableViewCell> _visible = new Dictionary<int, TableViewCell>();
		private readonly Dictionary<string, Stack<TableViewCell>> _reusable = new Dictionary<string, Stack<TableViewCell>>();
		private ITableViewDataSource _dataSource;
		private RectTransform _content;
		private float _scrollY;
		private bool _needsReload;

		public ITableViewDelegate Delegate { get; set; }

		public ITableViewDataSource DataSource
		{
			get { return _dataSource; }
			set
			{
				_dataSource = value;
				_needsReload = true;
			}
		}

		public float ScrollY
		{
			get { return _scrollY; }
			set
			{
				_scrollY = Mathf.Clamp(value, 0f, Mathf.Max(0f, _tops.Last() - Height));
				ShowVisibleRows();
			}
		}

		private float Height
		{
			get { return ((RectTransform)transform).rect.height; }
		}

		/// <summary>
		/// The cell templates a subclass holds stay hidden: the table shows copies of them.
		/// </summary>
		protected virtual void Awake()
		{
			foreach (var template in GetComponentsInChildren<TableViewCell>(true))
			{
				template.gameObject.SetActive(false);
			}
			_content = transform.CreateArea("Content");
		}

		protected virtual void Update()
		{
			if (_needsReload)
			{
				ReloadData();
			}
		}

		/// <summary>
		/// Asks the data source again for every row and the cells in view.
		/// </summary>
		public void ReloadData()
		{
			_needsReload = false;
			_rows.Clear();
			_tops.RemoveRange(1, _tops.Count - 1);
			var sections = _dataSource == null ? 0 : _dataSource.GetNumberOfSections(this);
			for (var section = 0; section < sections; section++)
			{
				for (var row = 0; row < _dataSource.GetNumberOfRowsForTableView(this, section); row++)
				{
					var indexPath = new IndexPath(section, row);
					_rows.Add(indexPath);
					_tops.Add(_tops.Last() + _dataSource.GetHeightForRowInTableView(this, indexPath));
				}
			}
			foreach (var row in _visible.Keys.ToList())
			{
				Hide(row);
			}
			ScrollY = _scrollY;
		}

		/// <summary>
		/// A hidden cell with this identifier, or null.
		/// </summary>
		public TableViewCell GetReusableCell(string reuseIdentifier)
		{
			Stack<TableViewCell> cells;
			if (_reusable.TryGetValue(reuseIdentifier, out cells))
			{
				while (cells.Count > 0)
				{
					var cell = cells.Pop();
					if (cell != null)
					{
						return cell;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The cell of the row (counted over all sections), or null when the row is not in view.
		/// </summary>
		public TableViewCell GetCellAtRow(int row)
		{
			TableViewCell cell;
			return _visible.TryGetValue(row, out cell) ? cell : null;
		}

		/// <summary>
		/// The ScrollY that shows the row at the top of the view, or else at its bottom.
		/// </summary>
		public float GetScrollYForRow(int row, bool above)
		{
			if (_needsReload)
			{
				ReloadData();
			}
			return Mathf.Clamp(above ? _tops[row] : _tops[row + 1] - Height, 0f, Mathf.Max(0f, _tops.Last() - Height));
		}

		public void OnDrag(PointerEventData eventData)
		{
			ScrollY += eventData.delta.y;
		}

		internal void DidClick(TableViewCell cell)
		{
			if (Delegate != null)
			{
				Delegate.DidSelectRowAt(this, cell.IndexPath);
			}
		}

		private void ShowVisibleRows()
		{
			var first = 0;
			while (first < _rows.Count && _tops[first + 1] <= _scrollY)
			{
				first++;
			}
			var last = first;
			while (last < _rows.Count && _tops[last] < _scrollY + Height)
			{
				last++;
			}
			var range = new Range(first, last - first);
			foreach (var row in _visible.Keys.Where(row => !range.Contains(row)).ToList())
			{
				Hide(row);
			}
			for (var row = first; row < last; row++)
			{
				if (!_visible.ContainsKey(row))
				{
					Show(row);
				}
			}
			_content.anchoredPosition = new Vector2(0f, _scrollY);
		}

		private void Show(int row)
		{
			var cell = _dataSource.GetCellForRowInTableView(this, _rows[row]);
			cell.TableView = this;
			cell.IndexPath = _rows[row];
			cell.name = "Row" + row;
			var rect = (RectTransform)cell.transform;
			rect.SetParent(_content, false);
			rect.SetFrame(Vector2.up, Vector2.one, new Vector2(0f, -_tops[row + 1]), new Vector2(0f, -_tops[row]));
			cell.gameObject.SetActive(true);
			_visible[row] = cell;
		}

		private void Hide(int row)
		{
			var cell = _visible[row];
			_visible.Remove(row);
			if (cell == null)
			{
				return;
			}
			cell.gameObject.SetActive(false);
			Stack<TableViewCell> cells;
			if (!_reusable.TryGetValue(cell.ReuseIdentifier, out cells))
			{
				_reusable[cell.ReuseIdentifier] = cells = new Stack<TableViewCell>();
			}
			cells.Push(cell);
		}
	}
}
