/*
 * Shows achievements as a three-section table: a header with the count of opened achievements, one
 * row per achievement, and a footer. The table is its own data source and delegate. It asks for
 * section and row counts, row heights and cells, reusing a cell by its prefab's reuse identifier
 * and otherwise instantiating that prefab. Selecting an achievement row passes that achievement to
 * OnSelected; header and footer taps do nothing.
 */
using System;
using System.Collections.Generic;
using Prinovio;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class AchievementCell : TableViewCell {
    public Image Icon;
    public Text Text;
}

public class AchievementCellFooter : TableViewCell {
}

public class AchievementCellHeader : TableViewCell {
    public Text Text;
}

public class AchievementsTable : TableView, ITableViewDataSource, ITableViewDelegate {
    public AchievementCell ReusableCell;
    public AchievementCellHeader ReusableHeader;
    public AchievementCellFooter ReusableFooter;

    public Action<Achievement> OnSelected = a => { };

    private List<Achievement> _achievements;

    /// <summary>
    /// White at half alpha, used to dim achievement icons in the list.
    /// </summary>
    private readonly Color _colorDontCompleted = new Color {a = 0.5f, b = 1, g = 1, r = 1};
    private readonly Color _colorCompleted = Color.white;

    /// <summary>
    /// Loads the achievement list once, before the table queries any counts or cells through
    /// itself.
    /// </summary>
    protected override void Awake() {
        base.Awake();

        _achievements = AchievementsDataSource.GetData();
        DataSource = this;
        Delegate = this;
    }

    public AchievementsTable SetOnSelected(Action<Achievement> action) {
        OnSelected = action;
        return this;
    }

    #region ITableViewDataSource

    /// <summary>
    /// Section 0 is the header, 1 the achievements, 2 the footer; the switches below throw for any
    /// other section.
    /// </summary>
    public int GetNumberOfSections(TableView tableView) {
        return 3;
    }

    /// <summary>
    /// With 12 achievements this gives 1, 12 and 1 rows.
    /// </summary>
    public int GetNumberOfRowsForTableView(TableView tableView, int section) {
        switch (section) {
            case 0:
                return 1;
            case 1:
                return _achievements.Count;
            case 2:
                return 1;
            default:
                throw new ArgumentOutOfRangeException("section", section, null);
        }
    }

    public float GetHeightForRowInTableView(TableView tableView, IndexPath indexPath) {
        switch (indexPath.Section) {
            case 0:
                return 44f;
            case 1:
                return 113f;
            case 2:
                return 94f;
            default:
                throw new ArgumentOutOfRangeException("indexPath", indexPath.Section, null);
        }
    }

    public TableViewCell GetCellForRowInTableView(TableView tableView, IndexPath indexPath) {
        var section = indexPath.Section;
        switch (section) {
            case 0: {
                // Takes a pooled header cell if one exists, otherwise instantiates the prefab.
                var cell = tableView.GetReusableCell(ReusableHeader.ReuseIdentifier) as AchievementCellHeader ??
                           Instantiate(ReusableHeader);
                var title = "@screen.achievement.title".Localized();
                var count = Game.GetCountOpenedAchievements();
                // With 3 opened out of 12 this reads as the localized title followed by "3/12".
                cell.Text.text = string.Format("{0} {1}/{2}", title, count, _achievements.Count);
                return cell;
            }
            case 1: {
                var cell = tableView.GetReusableCell(ReusableCell.ReuseIdentifier) as AchievementCell ??
                           Instantiate(ReusableCell);
                var achievement = _achievements[indexPath.Row];
                cell.Icon.SetSprite(achievement.PictureKey, true);
                // Icons of achievements for which Game.IsUnlockableAchievement returns false are
                // dimmed; all others are drawn in plain white.
                cell.Icon.color = !Game.IsUnlockableAchievement(achievement.id) ? _colorDontCompleted : _colorCompleted;
                cell.Text.SetText(achievement.LocalizedName);
                return cell;
            }
            case 2:
                return tableView.GetReusableCell(ReusableFooter.ReuseIdentifier) as AchievementCellFooter ??
                       Instantiate(ReusableFooter);
            default:
                throw new ArgumentOutOfRangeException("indexPath", indexPath.Section, null);
        }
    }

    #endregion

    #region Implementation of ITableViewDelegate

    /// <summary>
    /// Only achievement rows in section 1 raise OnSelected, so Row always indexes the achievement
    /// list.
    /// </summary>
    public void DidSelectRowAt(TableView tableView, IndexPath indexPath) {
        if (indexPath.Section != 1) {
            return;
        }

        OnSelected.Invoke(_achievements[indexPath.Row]);
    }

    #endregion
}
