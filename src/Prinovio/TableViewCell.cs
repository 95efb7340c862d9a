using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinovio
{
	/// <summary>
	/// A row's view. The table tells its delegate when the cell is tapped.
	/// </summary>
	public class TableViewCell : MonoBehaviour, IPointerClickHandler
	{
		/// <summary>
		/// Cells of one kind share it, so it is read on the templates as well as on the copies.
		/// </summary>
		public virtual string ReuseIdentifier
		{
			get { return GetType().Name; }
		}

		internal TableView TableView { get; set; }

		internal IndexPath IndexPath { get; set; }

		public void OnPointerClick(PointerEventData eventData)
		{
			if (TableView != null)
			{
				TableView.DidClick(this);
			}
		}
	}
}
