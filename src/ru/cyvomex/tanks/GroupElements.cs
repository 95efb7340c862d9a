/*
 * Gathers the elements of one nation's group and keeps them sorted by open date. It tracks the
 * group's own open date and picks a random sound for the group from a fixed set chosen by group
 * id. The data loader adds elements here, and each element calls back into updateSortIndex when it
 * is opened. The new-element flags are counted and cleared here as a batch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace ru.cyvomex.tanks
{
		public class GroupElements
		{
				public Nation Nation;
				public int Id;
				public string Picture;
				public List<Element> Elements = new List<Element> ();
          		private List<string> SfxNames = new List<string>();
          		/// <summary>
          		/// Smallest positive open date among the elements, or -1 when none has one; only
          		/// updateSortIndex sets it.
          		/// </summary>
          		public long dateIsOpen { get; private set;}
				

			public string Caption {
						get {
								string caption = SmartLocalization.LanguageManager.Instance.GetTextValue ("group." + Id + ".name");
								return (string.IsNullOrEmpty (caption)) ? string.Format ("(group.{0}.name) is null", Id) : caption;
						}
				}
                
          	public string getRandomSfxName()
            {
                // Random.Range with int arguments excludes the upper bound, so the index runs from
                // 0 to Count-1. Every constructor branch adds at least two names, so the list is
                // never empty.
                return SfxNames[UnityEngine.Random.Range (0, SfxNames.Count)];
            }

      internal void updateSortIndex()
      {
          // Replaces the list with a new sorted one in which unopened elements (-1) come first.
          // The first date above zero after sorting is therefore the smallest, e.g. dates -1, 12,
          // 300 give 12.
          Elements = Elements.OrderBy(o => o.getDateIsOpen()).ToList();
        dateIsOpen = -1L;
        foreach (var item in Elements)
        {
          if (item.getDateIsOpen() > 0L)
          {
            dateIsOpen = item.getDateIsOpen();
            break;
          }
        }
      }

      public GroupElements (Nation Nation, int Id, String Picture)
				{
						this.Nation = Nation;
						this.Id = Id;
						this.Picture = Picture;

						// The sound set depends on the group id: 132, 133 and 134 share one set,
						// 139 has its own, 137 and 138 share a two-name set, and every other id
						// gets the same six names.
						if (Id == 132 || Id == 133 || Id == 134)
						{
                            SfxNames.Add("Tank_Masters_7_1");
                            SfxNames.Add("Tank_Masters_7_2");
                            SfxNames.Add("Tank_Masters_7_3");
						}
						else if (Id == 139)
						{
                            SfxNames.Add("Tank_Masters_6_1");
                            SfxNames.Add("Tank_Masters_6_2");
                            SfxNames.Add("Tank_Masters_6_3");
						}
						else if (Id == 137 || Id == 138)
						{
                            SfxNames.Add("Tank_Masters_8_1");
                            SfxNames.Add("Tank_Masters_8_3");
						}
						else
						{
                            SfxNames.Add("Tank_Masters_4_1");
                            SfxNames.Add("Tank_Masters_4_2");
                            SfxNames.Add("Tank_Masters_4_3");
                            SfxNames.Add("Tank_Masters_5_1");
                            SfxNames.Add("Tank_Masters_5_2");
                            SfxNames.Add("Tank_Masters_5_3");
						}
				}

				public void AddElement (Element element)
				{
                        Elements.Add(element);
                        // Re-sorting on every add keeps the order correct while the loader appends
                        // elements one at a time.
                        updateSortIndex();
				}

				public bool isOpened ()
				{
						foreach (Element e in Elements) {
								if (e.IsOpen ()) {
										return true;
								}
						}
						return false;
				}

				/// <summary>
				/// Linear search by id; returns null when no element matches.
				/// </summary>
				public Element getElement (int Id)
				{
						foreach (Element el in Elements) {
								if (el.Id == Id) {
										return el;
								}
						}
						return null;
				}

				public int GetNewElementsCount()
		        {
		            int count = 0;
		            foreach (Element e in Elements)
		            {
		                if (e.IsNewElement)
		                {
		                    count++;
		                }
		            }
		            return count;
		        }

				public void DismissNewElements()
				{
		            foreach (Element e in Elements)
		            {
		                e.IsNewElement = false;
		            }
				}

		}
}
