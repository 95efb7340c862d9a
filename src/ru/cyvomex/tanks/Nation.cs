/*
 * Holds one nation's data together with its element groups, keyed by group id. Query methods walk
 * the groups to count or collect groups and elements, optionally only the opened ones, to find a
 * group by id, and to order groups for display. The caption and the picture are resolved on demand
 * through the language manager and Resources.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using System.Linq;

namespace ru.cyvomex.tanks {
    public class Nation
    {
        public readonly int Id;
        public readonly string Picture;
        public readonly float Cost;
        /// <summary>
        /// Keyed by GroupElements.Id and filled only through AddGroup; the constructor starts it
        /// empty.
        /// </summary>
        public readonly Dictionary<int, GroupElements> Groups;
        public readonly int Priority;
        public readonly string LinkToBundle;
        public bool IsOpen;
        public NationAccess Access;

        public Nation(int Id, string Picture, float Cost, NationAccess Access, bool IsOpen, int priority, string linkToBundle)
        {
            this.Id = Id;
            this.Picture = Picture;
            this.Cost = Cost;
            this.Access = Access;
            this.IsOpen = IsOpen;
            this.Priority = priority;
            Groups = new Dictionary<int, GroupElements>();
            LinkToBundle = linkToBundle;
        }

        public string Caption
        {
            get
            {
                string caption = LanguageManager.Instance.GetTextValue("nation." + Id + ".name");
                // A missing translation yields a visible marker such as (nation.5.name) is null
                // instead of an empty caption.
                return string.IsNullOrEmpty(caption) ? string.Format("(nation.{0}.name) is null", Id) : caption;
            }
        }

        public bool IsContainsElement(int elementID)
        {
            foreach (KeyValuePair<int, GroupElements> group in Groups)
            {
                if (group.Value.getElement(elementID) != null)
                {
                    return true;
                }
            }

            return false;
        }

        public void AddGroup(GroupElements Group)
        {
            // Dictionary.Add throws ArgumentException when a group with the same Id was already
            // added.
            Groups.Add(Group.Id, Group);
        }

        public GroupElements findGroupElements(int groupId)
        {
            if (Groups.ContainsKey(groupId))
            {
                return Groups[groupId];
            }

            return null;
        }

        /// <summary>
        /// With onlyOpened false every group counts; with true, only groups whose isOpened()
        /// returns true count.
        /// </summary>
        public int GetGroupsCount(bool onlyOpened = false)
        {
            int result = 0;

            foreach (KeyValuePair<int, GroupElements> group in Groups)
            {
                if (!onlyOpened || group.Value.isOpened())
                {
                    result += 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Counts elements across all groups; for example, two groups of three elements each, two
        /// of them opened, give 6, or 2 with onlyOpened.
        /// </summary>
        public int GetElementsCount(bool onlyOpened = false)
        {
            int result = 0;

            foreach (KeyValuePair<int, GroupElements> group in Groups)
            {
                GroupElements groupElements = group.Value;

                foreach (Element element in groupElements.Elements)
                {
                    if (!onlyOpened || element.IsOpen())
                    {
                        result += 1;
                    }
                }
            }

            return result;
        }

        public List<Element> GetOpenedElements()
        {
            List<Element> result = new List<Element>();

            foreach (KeyValuePair<int, GroupElements> group in Groups)
            {
                foreach (Element element in group.Value.Elements)
                {
                    if (element.IsOpen())
                    {
                        result.Add(element);
                    }
                }
            }

            return result;
        }

        public List<GroupElements> GetSortedGroups()
        {
            List<GroupElements> result = new List<GroupElements>();

            // Nation 130 with exactly four opened groups gets a fixed order of twelve group ids,
            // and findGroupElements returns null for any id not in Groups, so this list can hold
            // nulls. Every other case lists all groups ordered by dateIsOpen ascending.
            if (GetGroupsCount(true) == 4 && Id == 130)
            {
                result.Add(findGroupElements(135));
                result.Add(findGroupElements(141));
                result.Add(findGroupElements(137));
                result.Add(findGroupElements(138));
                result.Add(findGroupElements(142));
                result.Add(findGroupElements(132));
                result.Add(findGroupElements(140));
                result.Add(findGroupElements(136));
                result.Add(findGroupElements(139));
                result.Add(findGroupElements(133));
                result.Add(findGroupElements(134));
                result.Add(findGroupElements(143));
            }
            else
            {
                foreach (KeyValuePair<int, GroupElements> group in Groups)
                {
                    result.Add(group.Value);
                }

                // OrderBy is a stable sort, so groups with equal dateIsOpen keep their dictionary
                // enumeration order.
                result = result.OrderBy(o => o.dateIsOpen).ToList();
            }

            return result;
        }

        public Sprite getNationImage()
        {
            return Resources.Load<Sprite>(Picture);
        }
    }
}
