/*
 * Loads game state once, answers queries about it, and writes it back. Init reads settings, hints,
 * history and purchases from PlayerPrefs, and reads positions, the element data set and
 * achievements from JSON data files. On a first launch it converts older saved data or grants a
 * starter pack. It also subscribes Save to app termination and backgrounding. Most queries work
 * out what is "opened" from the history's transactions: an element, group, recipe or country
 * counts as opened once a recorded transaction refers to it. Init must run first, because every
 * static field is null until it does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// PlayerPrefs keys. Save writes each container under its key, and Init reads it back from the
    /// same key.
    /// </summary>
    private const string KHintsStorageKey = "tanks.hints";
    private const string KHistoryStorageKey = "tanks.history";
    private const string KSettingsStorageKey = "tanks.settings";
    private const string KPurchasesStorageKey = "tanks.purchases";
    /// <summary>
    /// Names passed to Documents.DataUrl to find the read-only JSON data files.
    /// </summary>
    private const string KDataSetFileName = "data";
    private const string KHexPositionsFileName = "positions";
    private const string KAchievementsFileName = "achievements";
    /// <summary>
    /// Base count that GetCountElementsForDiscount multiplies by the number of countries still to
    /// buy.
    /// </summary>
    private const int KCountElementForDiscount = 75;

    /// <summary>
    /// Set only as the last step of Init. If any step before it throws, the next Init call runs the
    /// whole sequence again.
    /// </summary>
    private static bool _isInitilized;
    public static IDataSet DataSet;
    public static IapManager IapManager;
    public static AdsManager AdsManager;
    public static HexPositions HexPositions; 
    
    public static SettingsContainer Settings;
    public static HintsContainer HintsContainer;
    public static AchievementsFile AchievementsSet;
    public static HistoryContainer HistoryContainer;
    public static PurchasesContainer PurchasesContainer;

    public static AchievementsManager AchievementsManager;

    /// <summary>
    /// The handlers are held in fields and created only when still null, so the delegate that is
    /// subscribed is the one stored here.
    /// </summary>
    private static ApplicationTerminate OnAppTerminate;
    private static ApplicationWillEnterBackground OnAppWentBackground;

    public static void Init()
    {
        // A repeat call only logs and returns, so nothing is reloaded and the handlers are not
        // subscribed a second time.
        if (_isInitilized)
        {
            Debug.Log("Game.Init()); has already been called.");
            return;
        }
        IapManager = new IapManager();
        IapManager.Init();
        
        AdsManager = new AdsManager();

        AchievementsManager = new AchievementsManager();

        // The PlayerPrefs containers must be read before the first-launch check, because the
        // conversion and the starter pack write into them.
        Settings = JsonHelper.FromJson<SettingsContainer>(PlayerPrefs.GetString(KSettingsStorageKey));
        HexPositions = JsonHelper.FromJsonFile<HexPositions>(Documents.DataUrl(KHexPositionsFileName));
        DataSet = new Perfomance(JsonHelper.FromJsonFile<GameFile>(Documents.DataUrl(KDataSetFileName)));
        AchievementsSet = JsonHelper.FromJsonFile<AchievementsFile>(Documents.DataUrl(KAchievementsFileName));

        HistoryContainer = JsonHelper.FromJson<HistoryContainer>(PlayerPrefs.GetString(KHistoryStorageKey));
        HintsContainer = JsonHelper.FromJson<HintsContainer>(PlayerPrefs.GetString(KHintsStorageKey));
        PurchasesContainer = JsonHelper.FromJson<PurchasesContainer>(PlayerPrefs.GetString(KPurchasesStorageKey));
        
        // First launch means no history key has been stored yet. Existing V1 data is converted and
        // then cleaned up, and the starter pack is given only when there is no such data.
        if (IsFirstLaunch())
        {
            if (V1.Data.HasSaveData())
            {
                V1.Data.ConvertSavedData();
                V1.Data.CleanV1Data();
            }
            else
            {
                SetStarterPack();
            }
        }
     
        if(OnAppTerminate == null) 
            OnAppTerminate = OnApplicationTerminate;
        // Both events end in Save, so state is written to PlayerPrefs when the app terminates or
        // goes to the background.
        AppDelegate.OnApplicationTerminate += OnAppTerminate;
        if(OnAppWentBackground == null) 
            OnAppWentBackground = OnApplicationWillEnterBackground;
        AppDelegate.OnApplicationWillEnterBackground += OnAppWentBackground;
            

        _isInitilized = true;
    }

    private static bool IsFirstLaunch()
    {
        // The history key is written by Save whenever HistoryContainer is non-null, so after the
        // first Save this returns false.
        return !PlayerPrefs.HasKey(Game.KHistoryStorageKey);
    }

    private static void OnApplicationTerminate()
    {
        Save();
    }

    private static void OnApplicationWillEnterBackground()
    {
        Save();
    }


    /// <summary>
    /// Records one history transaction for each result element of each recipe, so a recipe with two
    /// results adds two transactions that share the same recipe hash.
    /// </summary>
    public static void SaveRecipe(params Recipe[] recipes)
    {
        foreach (var recipe in recipes)
        {
            // Divides by 86,400,000, the number of milliseconds in a day, so Time is a whole-day
            // count when Now is in milliseconds.
            long timeNow = TimeUtils.Now/(1000*60*60*24);
            var recipeHash = recipe.GetHashCode();
            foreach (var elementByRecipe in recipe.results)
            {
                var element = DataSet.GetElementById(elementByRecipe);
                // Walks element to group to country, so the transaction is tagged with the
                // country's hash code as its Filter.
                var group = DataSet.GetGroupById(element.@group);
                var country = DataSet.GetCountryById(group.nation);
                int countryHash = country.GetHashCode();
                
                HistoryContainer.AddTransaction(new HistoryContainer.Transaction
                {
                    Time = timeNow,
                    Filter = countryHash,
                    Recipe = recipeHash,
                    Element = element.id,
                    Group = element.@group
                });
            }
        }
    }
    

    public static void SaveUnlockAchievement(params Achievement[] achievements)
    {
        // Only achievement ids are stored. IsUnlockableAchievement later checks against these ids.
        HistoryContainer.AddAchievement(achievements.Select(i => i.id).ToArray());
    }
    

    /// <summary>
    /// Opens a country by recording its basic recipes, so each of its basic elements and groups
    /// appears in the history.
    /// </summary>
    public static void UnlockCountry(CountryCodes countryCode)
    {
        Country country = GetCountryByCode(countryCode);
        Recipe[] recipe = Game.GetBasicRecipes(country.id);
        SaveRecipe(recipe);
    }
    
    public static void UnlockCountryIfNeeded(CountryCodes countryCode)
    {
        Country country = GetCountryByCode(countryCode);
        // A country counts as opened when at least one group has a transaction under this filter
        // value.
        bool isOpenedCountry = Game.IsOpenedCountryById(country.id);
        if (!isOpenedCountry)
        {
            UnlockCountry(countryCode);
        }
    }


    public static void SetStarterPack()
    {
        // Gives three hints of each of the three kinds.
        HintsContainer.RenewalBalance(Hints.TipCombination, 3);
        HintsContainer.RenewalBalance(Hints.TipElement, 3);
        HintsContainer.RenewalBalance(Hints.TipGroup, 3);
    }

    public static void Save()
    {
        // A null container is skipped, so its previous stored value stays in PlayerPrefs.
        // PlayerPrefs.Save then writes all pending values to disk.
        if (Settings != null)
        {
            PlayerPrefs.SetString(KSettingsStorageKey, JsonHelper.ToJson(Settings));
        }
        if (HintsContainer != null)
        {
            PlayerPrefs.SetString(KHintsStorageKey, JsonHelper.ToJson(HintsContainer));
        }
        if (HistoryContainer != null)
        {
            PlayerPrefs.SetString(KHistoryStorageKey, JsonHelper.ToJson(HistoryContainer));
        }
        if (PurchasesContainer != null)
        {
            PlayerPrefs.SetString(KPurchasesStorageKey, JsonHelper.ToJson(PurchasesContainer)); 
        }
       
        PlayerPrefs.Save();        
    }


    public static IEnumerable<ComponentElement> GetAvailableElementGroup(int groupId)
    {
        return DataSet.GetElementsByGroupId(groupId);
    }

    public static IEnumerable<Country> GetAvailableCountries()
    {
        return DataSet.GetAllCountries();
    }

    public static Country GetCountryByCode(CountryCodes code)
    {
        // List.Find returns null when no country has this code. Callers that read country.id right
        // away depend on the code being present.
        return DataSet.GetAllCountries().Find(x => x.CountryCode == code);
    }


    public static Country GetCountryById(int countryId)
    {
        return DataSet.GetCountryById(countryId);
    }

    public static CountryIAPState GetCountryIapStateByCode(CountryCodes code)
    {
        var country =  GetCountryByCode(code);
        return GetCountryIapState(country.id);
    }
    
    public static CountryIAPState GetCountryIapState(int countryId)
    {
        var country = DataSet.GetCountryById(countryId);
        // A country with zero or negative cost, or one marked basic, is never sold. Every other
        // country is Bought or NeedPurchase, depending on whether its reward's store id is recorded
        // as purchased.
        if (country.cost <= 0 || country.basic == 1)
        {
            return CountryIAPState.NoPurchasable;
        }

        var rewards = CountryCodesExtension.GetReward(country.CountryCode);
        // A country that passes the basic and cost checks is Bought only when the store id of its
        // reward is in PurchasesContainer.
        return PurchasesContainer.IsPurchased(rewards.GetStoreId())
            ? CountryIAPState.Bought
            : CountryIAPState.NeedPurchase;
    }

    public static CountryReadyState GetCountryReadyState(int countrId)
    {
        // When BundleTask.Check returns true, the country is reported as NeedDownload.
        return BundleTask.Check(GetCountryById(countrId)) ? CountryReadyState.NeedDownload : CountryReadyState.Ready;
    }

    public static CountryLockableState GetCountryLockableState(int countrId)
    {
        var country = DataSet.GetCountryById(countrId);
        // Only a free, non-basic country is Lock. Paid countries and basic ones are
        // Unlock.
        return (country.cost <= 0 && country.basic != 1) ? CountryLockableState.Lock : CountryLockableState.Unlock;
    }

    public static Recipe[] GetBasicRecipes(int countryId)
    {
        // Builds one synthetic recipe for each basic element across all of the country's groups,
        // with a and b set to 0 and the element as the only result. For example, three basic
        // elements give three recipes.
        return DataSet.GetGroupsByCountryId(countryId).SelectMany(x => DataSet.GetElementsByGroupId(x.id)).Where(x=>x.basic == 1).Select(x=>
        {
            var recipe = new Recipe();
            recipe.a = 0;
            recipe.b = 0;
            recipe.results = new []{x.id};
            return recipe;
        }).ToArray();
    }

    public static List<GroupOfElements> GetOpenedGroups(int filter = -1)
    {
        // Reduces transactions to distinct group ids, then looks up each group. For example,
        // groups 4, 4 and 7 give groups 4 and 7.
        return GetTransactions(filter)
            .Select(x => x.Group)
            .Distinct()
            .Select(DataSet.GetGroupById)
            .ToList();
    }

    public static int GetCountOpenedGroups(int filter = -1)
    {
        return GetTransactions(filter)
            .Select(x => x.Group)
            .Distinct()
            .Count();
    }
    
    public static int GetCountGroups(int countryId)
    {
        return DataSet.GetGroupsByCountryId(countryId).Count;
    }

    public static List<ComponentElement> GetOpenedElementsByCountryId(int countryId = -1)
    {
        // The parameter is passed straight through as the transaction filter.
        return GetTransactions(countryId)
            .Select(x => x.Element)
            .Distinct()
            .Select(DataSet.GetElementById)
            .ToList();
    }

    public static List<ComponentElement> GetOpenedElementsByCountry(CountryCodes countryCodes)
    {
        var country = GetCountryByCode(countryCodes);
        return GetOpenedElementsByCountryId(country.id);
    }
    
    public static IEnumerable<ComponentElement> GetOpenedElementsInGroups(int groupId)
    {
        // Keeps the group's elements that appear in any transaction, whatever their filter.
        return DataSet.GetElementsByGroupId(groupId).Where(x=>IsOpenedElement(x.id)).ToList();
    }


    public static int GetCountOpenedElements(int filter = -1)
    {
        return GetTransactions(filter)
            .Select(x => x.Element)
            .Distinct()
            .Count();
    }
    
    public static int GetCountOpenedCountries()
    {
        // Counts distinct nations among all opened groups with no filter, so a country with any
        // opened group counts once.
        return GetOpenedGroups().GroupBy(g => g.nation).Count();
    }

    public static bool IsOpenedCountryById(int countryId)
    {
        return GetCountOpenedGroups(countryId) > 0;
    }

    public static List<ComponentElement> GetElementsByCountryId (int countryId)
    {
        return DataSet.GetGroupsByCountryId(countryId).SelectMany(x => DataSet.GetElementsByGroupId(x.id)).ToList();
    }
    
    public static List<ComponentElement> GetElementsByCountry(CountryCodes countryCodes)
    {
        var country = GetCountryByCode(countryCodes);
        return GetElementsByCountryId(country.id);
    }
    
    public static bool IsOpenedCountry(CountryCodes countryCodes)
    {
        var country = GetCountryByCode(countryCodes);
        return country != null && IsOpenedCountryById(country.id);
    }

    public static int GetCountElementsForDiscount()
    {
        // Counts the countries with opened groups whose reward store id has not been bought from
        // the store. That count is at least 1 when multiplied, so zero such countries gives 75 and
        // three gives 225.
        var countPurchaseElements= GetOpenedGroups()
            .GroupBy(g => g.nation)
            .Select(x=>x.Key)
            .Select(DataSet.GetCountryById)
            .Select(x => x.CountryCode.GetReward().GetStoreId())
            .Where(x => !PurchasesContainer.IsPurchaseFromStore(x))
            .Count();
        
        return Game.KCountElementForDiscount * Math.Max(countPurchaseElements, 1);
    }

    public static int GetCountElements(int countryId)
    {
        // Adds up the element counts of each group of the country. A country with no groups gives
        // 0.
        return DataSet.GetGroupsByCountryId(countryId).Aggregate(0, (acc, x) => acc + DataSet.GetElementsByGroupId(x.id).Count);
    }
 

    public static List<Recipe> GetOpenedRecipes(int filter = -1)
    {
        // Each distinct recipe hash from the history is mapped back to its recipe through the data
        // set.
        return GetTransactions(filter)
            .Select(x => x.Recipe)
            .Distinct()
            .Select(DataSet.GetRecipeByHash).ToList();
    }

    public static Recipe GetAvailableRecipe(object a, object b)
    {
        // The recipe is found by the hash built from the pair. GetAvailableRecipes treats a null
        // result as no recipe for that pair.
        var hash = Recipe.CreateHash(a, b);
        return DataSet.GetRecipeByHash(hash);
    }


    public static bool IsOpenedRecipe(object a, object b)
    {
        var hashCode = Recipe.CreateHash(a, b);
        // Checks every transaction, with no filter applied.
        return GetTransactions().Any(x => x.Recipe == hashCode);
    }
    
    public static bool IsOpenedElement(int elementId)
    {
        return GetTransactions().Any(x => x.Element == elementId);
    }

    public static long TimeOpenedElement(int elementId)
    {
        var transaction = GetTransactions().FirstOrDefault(x => x.Element == elementId);
        // Returns the day stamp of the first transaction for the element, or 0 when it was never
        // opened.
        return transaction?.Time ?? 0;
    }

    public static bool IsOpenedGroup(int groupId)
    {
        return GetTransactions().Any(x => x.Group == groupId);
    }

    public static IEnumerable<HistoryContainer.Transaction> GetTransactions(int filter = -1)
    {
        return HistoryContainer.GetTransactions(filter);
    }


    #region combination

    private static IEnumerable<T[]> GetKCombs<T>(IEnumerable<T> list, int length) where T : IComparable
    {
        // Builds sequences recursively. Each step appends only items that compare greater than or
        // equal to the last one, so order is non-decreasing. For the list [1,2,3] and length 2 the
        // result is [1,1], [1,2], [1,3], [2,2], [2,3] and [3,3]. Repeated items in the list give
        // repeated sequences.
        if (length == 1) return list.Select(t => new[] { t });
        return GetKCombs(list, length - 1)
            .SelectMany(t => list.Where(o => o.CompareTo(t.Last()) >= 0),
                (t1, t2) => t1.Concat(new[] { t2 })).Select(t => t.ToArray());
    }
    
    
    /// <summary>
    /// creates all possible combinations (with repetition)
    /// </summary>
    public static IEnumerable<int[]> GetCombFromOpenedElements(int filter)
    {
        // Element ids are taken without Distinct, so an element recorded in several transactions
        // produces repeated pairs.
        return GetKCombs(GetTransactions(filter).Select(x=>x.Element), 2);
    }

    public static List<Recipe> GetAvailableRecipes(Country country)
    {
        // Uses the country's hash code as the filter, the same value SaveRecipe stores as Filter.
        return GetAvailableRecipes(country.GetHashCode());
    }
    
    public static List<Recipe> GetAvailableRecipesByElement(int elementId)
    {
        return DataSet.GetAllRecipe().Where(i => i.a == elementId || i.b == elementId).ToList();
    }

    public static List<Recipe> GetAvailableRecipes(int filter)
    {
        // Every ordered pair of opened element ids is tried, including an element paired with
        // itself. This is n squared lookups, and each IsOpenedRecipe scans the whole history.
        var opendElementIds = GetTransactions(filter)
            .Select(x => x.Element)
            .ToList();

        var availableRecipes = new List<Recipe>();
        foreach (var a in opendElementIds)
        {
            foreach (var b in opendElementIds)
            {
                if (!IsOpenedRecipe(a, b))
                {
                    var recipe = GetAvailableRecipe(a, b);
                    if (recipe != null)
                        availableRecipes.Add(recipe);
                }
            }
        }

        // Distinct removes recipes that were reached through more than one pair.
        return availableRecipes.Distinct().ToList();
    }

    public static PairGroupElement CreatePairGroupElement(int elementId)
    {
        var element = DataSet.GetElementById(elementId);
        var ownerGroup = DataSet.GetGroupById(element.@group);
        PairGroupElement pairGroupElement = new PairGroupElement();
        pairGroupElement.Element = element;
        pairGroupElement.Group = ownerGroup;
        return pairGroupElement;
    }

    #endregion

    public static int GetCountOpenedAchievements()
    {
        return HistoryContainer.GetAllAchievements().Count();
    }

    public static bool IsUnlockableAchievement(int id)
    {
        return HistoryContainer.IsContainsAchievement(id);
    }

    public static Country GetCountryByRecipe(Recipe recipe)
    {
        var elements = recipe.results.Select(DataSet.GetElementById).ToList();
        var group = elements.GroupBy(x => x.group).Select(x => x.Key).Select(DataSet.GetGroupById).ToList();
        // Follows result elements to their distinct groups and then to distinct nations, and
        // returns the first country. If the results span several countries, the country of the
        // earliest result wins. First throws when results is empty.
        return group.GroupBy(x=>x.nation).Select(x=>x.Key).Select(DataSet.GetCountryById).First();
    }

    public static Recipe GetSourceRecipeByElement(int elementId)
    {
        var recipes = DataSet.GetAllRecipe().Where(r => r.results.Contains(elementId));
        // Returns the first recipe in the data set that lists the element as a result, or null
        // when no recipe does.
        return recipes.Count() <= 0 ? null : recipes.First();
    }
    

    public static IEnumerable<Achievement> GetAllUnlockableAchievements()
    {
        var allAchievements = AchievementsSet.GetAllAchievements();
        // Keeps the catalog achievements whose id is recorded in the history.
        return allAchievements.Where(i=>IsUnlockableAchievement(i.id)).ToList();
    }


    /// <summary>
    /// is element has not other elmenet for create new element 
    /// </summary>
    public static ElementBorderType GetBorderForElement(int elementId)
    {

        // The checks run in order. An element used in no recipe gets SolidYellow when the
        // final-element hint is active. Otherwise, an inactive no-reaction hint gives Empty.
        // Otherwise the partner of each recipe decides the border, and an empty recipe list falls
        // through to DashedGreen.
        var showNoReaction = HintsContainer.IsActive(Hints.BorderNoReaction);
        var showFinalElement =  HintsContainer.IsActive(Hints.BorderFinalElements);
        var source = GetAvailableRecipesByElement(elementId);
        
        
        if (source.Count == 0 && showFinalElement)
        {
            return ElementBorderType.SolidYellow;
        }

        if (!showNoReaction)
        {
            return ElementBorderType.Empty;
        }

        // The partner is the side that is not this element. For a recipe with a and b both equal
        // to the element, the partner is the element itself. DashedRed means at least one partner
        // is opened.
        var hasOpenRecipe = source.Select(r => r.a != elementId ? r.a : r.b).Any(IsOpenedElement);
        return hasOpenRecipe ? ElementBorderType.DashedRed : ElementBorderType.DashedGreen;
    }
    
    public static bool IsTutorialCompleted()
    {
        // Read from the history container, so it is saved and loaded with the history key.
        return HistoryContainer.IsTutorialCompleted;
    }

    public static bool IsWrongactsAdsDisable()
    {
        return Settings.IsWrongactsAdsDisable;
    }

    public static bool IsGDPDAllow()
    {
        return Settings.IsGDPRAllow;
    }

    public static void SetGDPDAllow()
    {
        // Like the other setters here, this only changes the in-memory container. The value
        // reaches PlayerPrefs on the next Save.
        Settings.IsGDPRAllow = true;
    }
    
    public static void SetTutorialCompleted()
    {
        HistoryContainer.IsTutorialCompleted = true;
    }

    public static void SetWrongactsAdsDisable()
    {
        Settings.IsWrongactsAdsDisable = true;
    }
}
