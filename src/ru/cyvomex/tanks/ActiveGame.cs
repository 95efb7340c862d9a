using ru.cyvomex.tanks.datahelpers;

namespace ru.cyvomex.tanks
{
    /// <summary>
    /// Информация - активные элементы на сцене GameScene (на левой и правой панели)
    /// </summary>
    public class ActiveGame
    {

        /// <summary>
        /// Активная нация (Германия, СССР, США, и др нации)
        /// </summary>
        public Nation ActiveNation;

        /// <summary>
        /// Выделенная группа танков на левой панели
        /// </summary>
        public GroupElements SelectedLeftGroup;

        /// <summary>
        /// Выделенная группа танков на правой панели
        /// </summary>
        public GroupElements SelectedRightGroup;

        /// <summary>
        /// Выделенный элемент (танк) из выделенной группы танков на левой панели
        /// </summary>
        public Element SelectedLeftElement;

        /// <summary>
        /// Выделенный элемент (танк) из выделенной группы танков на правой панели
        /// </summary>
        public Element SelectedRightElement;

        /// <summary>
        /// Выделять или нет границу всех вышеперичисленных активных элементов
        /// </summary>
        public bool ActiveElementBorders;

        /// <summary>
        /// Starts false and is not read anywhere in this class.
        /// </summary>
        public bool isDisableSelectedElement;

        /// <summary>
        /// Both groups and both elements start null until set. Borders start on.
        /// </summary>
        public ActiveGame(Nation nation)
        {
            ActiveNation = nation;
            ActiveElementBorders = true;
            this.isDisableSelectedElement = false;
        }

        public GroupElements GetActiveGroup(RegionSide side)
        {
            return side == RegionSide.Left ? SelectedLeftGroup : SelectedRightGroup;
        }

        /// <summary>
        /// Changing a side's group clears that side's element, so a selected element never belongs
        /// to an earlier group. The other side is untouched.
        /// </summary>
        public void SetActiveGroup(RegionSide side, GroupElements group)
        {
            if (side == RegionSide.Left)
            {
                SelectedLeftGroup = group;
                SelectedLeftElement = null;
            }
            else
            {
                SelectedRightGroup = group;
                SelectedRightElement = null;
            }
        }

        public Element GetActiveElement(RegionSide side)
        {
            return side == RegionSide.Left ? SelectedLeftElement : SelectedRightElement;
        }

        /// <summary>
        /// Does not check that the element belongs to that side's selected group.
        /// </summary>
        public void SetActiveElement(RegionSide side, Element element)
        {
            if (side == RegionSide.Left)
            {
                SelectedLeftElement = element;
            }
            else
            {
                SelectedRightElement = element;
            }
        }
    }
}
