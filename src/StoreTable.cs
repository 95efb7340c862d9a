using System;
using Prinovio;
using UnityEngine;
using UnityEngine.UI;

public class StoreCellHeader : TableViewCell
{
    public Text Title;
}

/// <summary>
/// An item: icon, title, brief and its button. A button held until a time counts down to it.
/// </summary>
public class StoreCell : TableViewCell
{
    public Image Icon;
    public Text Title;
    public Text Brief;
    public Button Buy;
    public Text Label;

    private StoreCellItem.ButtonState _state;

    public void SetButton(StoreCellItem.ButtonState state)
    {
        _state = state;
        ShowButton();
    }

    /// <summary>
    /// Only a button with a hold time changes by itself, as its countdown runs.
    /// </summary>
    private void Update()
    {
        if (_state != null && _state.DisabledTime != null)
        {
            ShowButton();
        }
    }

    private void ShowButton()
    {
        var left = _state.DisabledTime - TimeUtils.Jan1St1970.AddMilliseconds(TimeUtils.Now);
        var held = left > TimeSpan.Zero;
        Buy.interactable = _state.IsActive && !held;
        Label.SetText(held ? string.Format(@"{0:00}:{1:mm\:ss}", (int)left.Value.TotalHours, left.Value)
            : _state.IsActive ? _state.NormalText : _state.DisabledText ?? _state.NormalText);
    }
}

/// <summary>
/// The store: a section for each group of StoreDataSource.GetData(), a header row with the
/// group's title, then a row for each item. A tap on an item's button hands on its claim.
/// </summary>
public class StoreTable : TableView, ITableViewDataSource
{
    public StoreCellHeader ReusableHeader;
    public StoreCell ReusableCell;

    private StoreCellItemGroup[] _groups;
    private Action<Claim> _onBuy = c => { };

    protected override void Awake()
    {
        base.Awake();
        UpdateData();
    }

    public StoreTable SetClickBuyButtonAction(Action<Claim> action)
    {
        _onBuy = action;
        return this;
    }

    /// <summary>
    /// Reads the items again: prices, cooldowns and purchases as they are now.
    /// </summary>
    public void UpdateData()
    {
        _groups = StoreDataSource.GetData();
        DataSource = this;
    }

    public int GetNumberOfSections(TableView tableView)
    {
        return _groups.Length;
    }

    public int GetNumberOfRowsForTableView(TableView tableView, int section)
    {
        return _groups[section].Items.Length + 1;
    }

    public float GetHeightForRowInTableView(TableView tableView, IndexPath indexPath)
    {
        return indexPath.Row == 0 ? 60f : 180f;
    }

    public TableViewCell GetCellForRowInTableView(TableView tableView, IndexPath indexPath)
    {
        var group = _groups[indexPath.Section];
        if (indexPath.Row == 0)
        {
            var header = tableView.GetReusableCell(ReusableHeader.ReuseIdentifier) as StoreCellHeader ?? Instantiate(ReusableHeader);
            header.Title.SetText(group.Title);
            return header;
        }
        var item = group.Items[indexPath.Row - 1];
        var cell = tableView.GetReusableCell(ReusableCell.ReuseIdentifier) as StoreCell ?? Instantiate(ReusableCell);
        cell.Icon.SetSprite(item.Icon, true);
        cell.Title.SetText(item.Title);
        cell.Brief.SetText(item.Brief);
        cell.SetButton(item.Button);
        cell.Buy.onClick.RemoveAllListeners();
        cell.Buy.onClick.AddListener(() =>
        {
            AudioFxSound.Instance.Play("menu_click");
            _onBuy(Claim.Create(reward: item.Reward, payment: item.Payment, context: null));
        });
        return cell;
    }
}
