/*
 * Lists the available countries in a one-section table, ordered by priority, and keeps each row's
 * badge in step with asset bundle downloads. The table is its own data source and delegate: it
 * builds and fills cells on request and passes a tapped row's country to OnSelectedNation.
 * Download events from the bundle manager are matched back to a row through the country stored in
 * the task, so the list order fixed in Awake must stay the same for row indexes to match.
 */
using Prinovio;
using System;
using System.Linq;
using System.Collections.Generic;

public class NationsTable: TableView, ITableViewDataSource, ITableViewDelegate
{
    public NationCell ReusableCell;

    private List<Country> _countries = new List<Country>();
    /// <summary>
    /// Starts as a no-op so DidSelectRowAt can call it before anything is set.
    /// </summary>
    public Action<Country> OnSelectedNation = a => {};

    protected override void Awake()
    {
        base.Awake();
        _countries = Game.GetAvailableCountries().OrderBy(x => x.priority).ToList();
        DataSource = this;
        Delegate = this;

        AssetBundleManager.Main.OnEndDownload += OnBundleManagerRate;
        AssetBundleManager.Main.OnWaitDownload += OnBundleManagerRate;
        AssetBundleManager.Main.OnStartDownload += OnBundleManagerRate;
        AssetBundleManager.Main.OnProgressChanged += OnBundleManagerRate;
    }

    protected void OnDestroy ()
    {
        AssetBundleManager.Main.OnEndDownload -= OnBundleManagerRate;
        AssetBundleManager.Main.OnWaitDownload -= OnBundleManagerRate;
        AssetBundleManager.Main.OnStartDownload -= OnBundleManagerRate;
        AssetBundleManager.Main.OnProgressChanged -= OnBundleManagerRate;
    }

    /// <summary>
    /// Handles all four download events the same way: it finds the row by the country in the task
    /// and refreshes that cell's badge and fill; tasks without a country, unknown countries and
    /// rows with no cell are ignored.
    /// </summary>
    private void OnBundleManagerRate(BundleTask task)
    {
        var userData = task.UserData as Country;

        if(userData == null)
        {
            return;
        }

        int index = _countries.IndexOf(userData);

        if(index == -1)
        {
            return;
        }

        NationCell cell = (NationCell)GetCellAtRow(index);

        if(cell == null)
        {
            return;
        }

        if (task.IsDone)
        {
            // A finished task with an error goes back to Download, a successful one to Open.
            cell.Accessory.UpdateState(task.HasError ? NationAccessoryState.Download : NationAccessoryState.Open);
        }
        else
        {
            cell.Accessory.UpdateState(NationAccessoryState.Loading);
        }

        cell.Accessory.FillAmount(task.Progress);
    }

    public NationsTable SetSingleClickAtNation(Action<Country> action)
    {
        OnSelectedNation = action;
        return this;
    }

	public TableViewCell GetCellByCountryCode(CountryCodes countryCodes)
	{
		var index = _countries.FindIndex(i => i.CountryCode == countryCodes);
		if (index != -1) return GetCellAtRow(index);
		return null;
	}


    #region TABLE_VIEW

    public int GetNumberOfSections(TableView tableView)
    {
        return 1;
    }

    public int GetNumberOfRowsForTableView(TableView tableView, int section)
    {
        return _countries.Count;
    }

    public float GetHeightForRowInTableView(TableView tableView, IndexPath indexPath)
    {
        return 180f;
    }

    public TableViewCell GetCellForRowInTableView(TableView tableView, IndexPath indexPath)
    {
        // Reuses a cell from the table when one is available, otherwise instantiates the prefab.
        NationCell cell = tableView.GetReusableCell(ReusableCell.ReuseIdentifier) as NationCell ?? UnityEngine.Object.Instantiate(ReusableCell);
       
        Country country = _countries[indexPath.Row];

        NationAccessoryState state = GetNationAccessoryState (country);
        cell.Accessory.UpdateState(state);
        cell.Stampsoon.SetActive(state == NationAccessoryState.Closed);

        // The element count is shown only for open countries; locked ones show the stamp instead.
        cell.Statistics.SetActive(state == NationAccessoryState.Open);
        cell.Caption.SetText (country.LocalizedName);
        cell.Avatar.SetSprite (country.PictureKey);

        cell.Statistics.SetText("<b>{0}/{1}</b> {2}",Game.GetCountOpenedElements (country.id), Game.GetCountElements (country.id), "@screen.nations.elements".Localized());

        return cell;
    }

    public void DidSelectRowAt(TableView tableView, IndexPath indexPath)
    {
        Country country = _countries[indexPath.Row];
        if(country != null)
        {
            OnSelectedNation(country);
        }
    }

    #endregion TABLE_VIEW

    #region STATIC

    /// <summary>
    /// Checks run in a fixed order and the first match wins: a country that is both locked and
    /// unpurchased is Closed, not Purchase, and Loading is reported only when it is neither locked
    /// nor in need of a purchase.
    /// </summary>
    public static NationAccessoryState GetNationAccessoryState(Country country)
    {
        if (Game.GetCountryLockableState (country.id) == CountryLockableState.Lock)
        {
            return NationAccessoryState.Closed;
        }
        if (Game.GetCountryIapState (country.id) == CountryIAPState.NeedPurchase)
        {
            return NationAccessoryState.Purchase;
        }
        if (AssetBundleManager.Main.IsCurrentTask (BundleTask.Create (country)))
        {
            return NationAccessoryState.Loading;
        }
        if (Game.GetCountryReadyState (country.id) == CountryReadyState.NeedDownload)
        {
            return NationAccessoryState.Download;
        }
        return NationAccessoryState.Open;
    }

    #endregion
}
