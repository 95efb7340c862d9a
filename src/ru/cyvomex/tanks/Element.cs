/*
 * Represents one element of a group: its id, its picture and the date it was opened, where any
 * negative date means not opened. Display text is looked up by id in the localization tables.
 * Opening an element makes its group re-sort, so the group's order follows open dates.
 */
using System;
using ru.cyvomex.tanks.utils;
using SmartLocalization;

namespace ru.cyvomex.tanks
{
	public class Element
	{
		public readonly GroupElements Group;
		public readonly int Id;
		public readonly string Picture;
		public bool IsNewElement;

		private long dateIsOpen = -1L;
		
		public string Caption
		{
			get {
				string caption = LanguageManager.Instance.GetTextValue("element." + Id + ".name");
				// A missing translation yields a marker such as "(element.42.name) is null"
				// instead of an empty caption.
				return string.IsNullOrEmpty(caption) ? string.Format("(element.{0}.name) is null", Id) : caption;
			}
		}

		public string PictureName {
			get { return Picture.Replace (".png", string.Empty); }
		}

		public string Flavor
		{ 
			get { 
				return LanguageManager.Instance.GetTextValue("element." + Id + ".flavour"); 
			}
		}

		public string Description
		{ 
			get { 
				return LanguageManager.Instance.GetTextValue("element." + Id + ".description"); 
			}
		}

		public Element(GroupElements Group, int Id, String Picture, bool IsBasic)
		{
			this.Group = Group;
			this.Id = Id;
			this.Picture = Picture;
			// Basic elements start open and store their Id as the open date, so in the group's
			// ascending sort they order by Id.
			this.dateIsOpen = IsBasic ? Id : -1L;
		}

		public void makeOpened()
		{
			makeOpened(CurrentMillis.Millis / 1000L);
		}

		public void makeOpened(long dateIsOpen)
		{
			this.dateIsOpen = dateIsOpen;
			// Re-sorts the owning group so that its element order and its own open date reflect
			// this change.
			Group.updateSortIndex();
		}

		public bool IsOpen()
		{
			return dateIsOpen >= 0;
		}

		public long getDateIsOpen()
		{
			return dateIsOpen;
		}
	}
}
