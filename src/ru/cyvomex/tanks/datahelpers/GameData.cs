/*
 * Loads the static game content (nations, their element groups, elements and recipes) from JSON
 * resources into memory. It restores which elements the player has opened from PlayerPrefs and
 * serves recipe lookups to the rest of the game. It also keeps player settings in PlayerPrefs:
 * nation unlock state and timed purchases in a JSON blob under "storeData", tutorial flags, and
 * cooldowns for ad-rewarded tips. It runs as a singleton that survives scene loads: Awake creates
 * the collections and sets Instance, then Start calls LoadData, so the data is present only after
 * Start. Recipes are kept twice, as a list that may hold repeats and as a pair-keyed dictionary
 * that keeps only the first recipe for each pair.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.utils;

namespace ru.cyvomex.tanks.datahelpers
{
    public class GameData : MonoBehaviour
    {
        public static readonly float PIXELS_PER_UNIT = 10f;

        /// <summary>
        /// Starting value of the free-unlock requirement, and the amount it grows by each time a
        /// nation is opened for free.
        /// </summary>
        public const int FreeNationUnlock = 75;
        /// <summary>
        /// GetBrokerAdsTimeForNext uses the same spans written out in seconds: 3600, 10800 and
        /// 7200.
        /// </summary>
        public const int TipRewardHoursElement = 1;
        public const int TipRewardHoursReaction = 3;
        public const int TipRewardHoursGroup = 2;

        public ActiveGame ActiveGame;
        /// <summary>
        /// Invoked after every UpdateNationAccess call, whether or not that call changed a nation.
        /// </summary>
        public System.Action OnNationUpdate;
        public Dictionary<int, Nation> Nations;
        /// <summary>
        /// Every recipe from the data file in file order, repeats included.
        /// </summary>
        public List<ElementCombination> Combinations;

        /// <summary>
        /// Maps "idA:idB" to a recipe. Only one key per unordered pair is stored, in the order in
        /// which the first recipe for that pair listed its components.
        /// </summary>
        private Dictionary<string, ElementCombination> _hashCombinations;

        public List<GroupElementLayout> GroupElementLayouts;

        /// <summary>
        /// PlayerPrefs keys. The flag keys hold 1 once the tutorial or hint is done, and
        /// brokerAdsLastTimeKey is a format string that takes the tip item id as {0}.
        /// </summary>
        private readonly string completedTutorialKey = "tutorialCompleted";
        private readonly string twoElementsHintKey = "twoElementsHintShowed";
        private readonly string elementDetailsKey = "elementDetailsHintShowed";
        private readonly string tutorialKeyIsActiveTip = "tutorialKeyIsActiveTip";
        private readonly string requiredElementsForFreeKey = "requiredElementsForFreeKey";
        private readonly string brokerAdsLastTimeKey = "brokeradslasttime_{0}";

        /// <summary>
        /// These accessors throw KeyNotFoundException if the data file has no nation with the given
        /// id.
        /// </summary>
        public Nation USSR
        {
            get { return Nations[130]; }
        }

        public Nation GERMANY
        {
            get
            {
                return Nations[878];
            }
        }

        public Nation USA
        {
            get
            {
                return Nations[251];
            }
        }

        /// <summary>
        /// SetupDefaultPreferences writes FreeNationUnlock here and OpenNationFree raises it by
        /// that amount; before the default is written it reads 0.
        /// </summary>
        public int RequiredElementsForFreeNation
        {
            get
            {
                return PlayerPrefs.GetInt(requiredElementsForFreeKey);
            }
        }
        public int OpenedElements
        {
            get
            {
                // Sums GetElementsCount(true) over the nations whose access is Opened; nations
                // with any other access add nothing.
                return Nations.Values.Where((x) => { return x.Access == NationAccess.Opened; }).Aggregate(0, (next, nation) => next + nation.GetElementsCount(true));
            }
        }
        //Instance
        public static GameData Instance { get; private set; }

        private void loadDataFile()
        {
            TextAsset dataAsset = (TextAsset)Resources.Load("Data/data", typeof(TextAsset));
            StringReader reader = new StringReader(dataAsset.text);
            string data = reader.ReadToEnd();

            JSONObject jsonObj = new JSONObject(data);

            // The sections are read in dependency order: nations, then groups that look up their
            // nation, then elements that look up their group, then recipes that look up elements.
            foreach (JSONObject b in jsonObj.GetField("nations").list)
            {
                int id = (int)b.GetField("id").n;
                string picture = b.GetField("picture").str;
                float cost = (float)b.GetField("cost").n;
                int priority = (int)b.GetField("priority").n;
                string store_link = b.GetField("link_androidhd").str;

                UNLOCKABLE_NATIONS unlockable;

                // Only these four ids map to a store unlock; every other id maps to None.
                switch (id)
                {
                    case 251: unlockable = UNLOCKABLE_NATIONS.USA; break;
                    case 252: unlockable = UNLOCKABLE_NATIONS.France; break;
                    case 878: unlockable = UNLOCKABLE_NATIONS.Germany; break;
                    case 81: unlockable = UNLOCKABLE_NATIONS.UK; break;
                    default: unlockable = UNLOCKABLE_NATIONS.None; break;
                }

                JSONObject isBasic = b.GetField("basic");
                NationAccess access;
                // Basic nations are always open, and an unlockable nation also opens when its
                // saved store state says Opened, which GetNationAccess can report only for Germany
                // and USA. Otherwise a positive cost gives NotPurchased and a zero cost gives
                // Closed. E.g. id 878, not basic, cost 2 and no saved state gives NotPurchased.
                if ((int)isBasic.n == 1 || (unlockable != UNLOCKABLE_NATIONS.None && GetNationAccess(unlockable) == NationAccess.Opened))
                {
                    access = NationAccess.Opened;
                }
                else if (cost > 0)
                {
                    access = NationAccess.NotPurchased;
                }
                else
                {
                    access = NationAccess.Closed;
                }

                Nation nation = new Nation(Id: id, Picture: picture, Cost: cost, Access: access, IsOpen: true, priority: priority, linkToBundle: store_link);
                // Dictionary.Add throws on a repeated key, so each nation id must appear only once
                // in the data.
                Nations.Add(nation.Id, nation);
            }

            foreach (JSONObject b in jsonObj.GetField("groups").list)
            {
                int id = (int)b.GetField("id").n;
                string picture = b.GetField("picture").str;
                JSONObject nation = b.GetField("nation");
                Nation nt;
                if (nation == null || nation.IsNull)
                {
                    Debug.LogError("Not found nation for group id=" + id);
                    nt = null;
                }
                else
                {
                    // Indexing throws KeyNotFoundException when a group names a nation id that is
                    // not in the nations section.
                    nt = Nations[(int)nation.n];
                }

                var g = new GroupElements(Nation: nt, Id: id, Picture: picture);
                nt.AddGroup(g);
            }

            foreach (JSONObject b in jsonObj.GetField("elements").list)
            {
                int Id = (int)b.GetField("id").n;
                string picture = b.GetField("picture").str;
                bool isBasic = (int)b.GetField("basic").n == 1;
                JSONObject jgroup = b.GetField("group");
                GroupElements g;
                if (jgroup == null || jgroup.IsNull)
                {
                    Debug.LogError("Not found group for element id=" + Id);
                    g = null;
                }
                else
                {
                    // findGroupElements returns null for an unknown group id, and the element is
                    // then skipped without a log.
                    g = findGroupElements((int)jgroup.n);
                }
                if (g != null)
                {
                    Element e = new Element(Group: g, Id: Id, Picture: picture, IsBasic: isBasic);
                    g.AddElement(e);
                }
            }

            foreach (JSONObject b in jsonObj.GetField("recipes").list)
            {
                // A recipe that names an unknown component or result throws, which stops the rest
                // of loading.
                Element element1 = findElements((int)b.GetField("a").n);
                Element element2 = findElements((int)b.GetField("b").n);
                if (element1 == null || element2 == null)
                {
                    throw new Exception(string.Format("Incorrect reaction from - {0}, {1}", (int)b.GetField("a").n, (int)b.GetField("b").n));
                }
                ElementCombination ec = new ElementCombination(element1, element2);
                foreach (JSONObject jres in b.GetField("results").list)
                {
                    Element res = findElements((int)jres.n);
                    if (res == null)
                    {
                        throw new Exception(string.Format("Incorrect reaction result - {0}", (int)jres.n));
                    }
                    ec.AddResultElement(res);
                }
                // Every recipe goes into the list, but AddCombination skips a pair that is already
                // registered, so the list can hold more entries than the dictionary.
                Combinations.Add(ec);
                AddCombination(ec);
            }
        }

        private GroupElements findGroupElements(int groupId)
        {
            // Returns the first nation's match in dictionary enumeration order, or null when no
            // group has the id.
            foreach (var itNation in Nations)
            {
                GroupElements f = itNation.Value.findGroupElements(groupId);
                if (f != null)
                {
                    return f;
                }
            }
            return null;
        }

        public Element findElements(int Id)
        {
            // Linear scan over every group of every nation; returns the first element with the id,
            // or null.
            foreach (var itNation in Nations)
            {
                Nation nation = itNation.Value;

                foreach (var itGroup in nation.Groups)
                {
                    GroupElements group = itGroup.Value;
                    Element element = group.getElement(Id);
                    if (element != null)
                    {
                        return element;
                    }
                }
            }
            return null;
        }

        private void loadGroupLayouts()
        {
            TextAsset dataAsset = (TextAsset)Resources.Load("Data/positions", typeof(TextAsset));
            StringReader reader = new StringReader(dataAsset.text);
            string data = reader.ReadToEnd();

            JSONObject jsonObj = new JSONObject(data);
            // The positions file is a top-level array, and each entry describes the layout for
            // groups with a given element count.
            foreach (JSONObject b in jsonObj.list)
            {
                var layout = new GroupElementLayout((int)b.GetField("count").n);
                layout.ParsePositions(b.GetField("positions"));
                layout.OffsetRight = (float)b.GetField("offsetRight").n;
                layout.OffsetTop = (float)b.GetField("offsetTop").n;
                layout.Scale = (float)b.GetField("scale").n;
                layout.MarginHexagons = (float)b.GetField("margin").n;
                GroupElementLayouts.Add(layout);
            }
        }

        private void loadElementsStateFromPreferences()
        {
            // Saved progress has the shape SaveStatusElements writes: [{id, groups:[{id, el:[{id,
            // date}]}]}], with date held as a string.
            string dataStr = PlayerPrefs.GetString("openedElements", string.Empty);
            int nationId;
            List<JSONObject> delNationJSON = new List<JSONObject>();

            JSONObject openedElements = new JSONObject(dataStr);
            try
            {
                // Returning here leaves the method, so the cleanup pass below is skipped too.
                if (openedElements.IsNull)
                {
                    return;
                }

                foreach (JSONObject b in openedElements.list)
                {
                    nationId = (int)b.GetField("id").n;
                    // Entries for nations 250 and 81 are not restored; they are queued for the
                    // cleanup pass instead.
                    if (nationId == 250 || nationId == 81)
                    {
                        delNationJSON.Add(b);
                        continue;
                    }

                    // An unknown nation, group or element id throws into the catch below, which
                    // deletes the whole saved key. Elements opened before the failure stay open in
                    // memory.
                    Nation nation = Nations[nationId];
                    foreach (JSONObject c in b.GetField("groups").list)
                    {
                        GroupElements group = nation.Groups[(int)c.GetField("id").n];
                        foreach (JSONObject d in c.GetField("el").list)
                        {
                            Element element = group.getElement((int)d.GetField("id").n);
                            // Each makeOpened call re-sorts the element's group, so the groups end
                            // up ordered by the restored dates.
                            element.makeOpened(long.Parse(d.GetField("date").str));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Delete corrupted data
                PlayerPrefs.DeleteKey("openedElements");
                Debug.LogError("Error opened Elements from Prefs");
                Debug.LogException(e);
            }

            if (delNationJSON.Count > 0)
            {
                foreach (JSONObject d in delNationJSON)
                {
                    // Nation 81 keeps an entry with empty groups, while nation 250 is dropped.
                    // clearGroups is the same object as d, so after Add the list holds it twice
                    // and Remove takes out the earlier copy: [130, 81, 250] becomes [130, 250, 81]
                    // and then [130, 81], with 81's groups now empty.
                    if (d.GetField("id").n == 81)
                    {
                        JSONObject clearGroups = d;
                        clearGroups.SetField("groups", new JSONObject(JSONObject.Type.ARRAY));
                        openedElements.list.Add(clearGroups);
                    }
                    openedElements.list.Remove(d);
                }
                
                // The rewritten list replaces the stored value and is saved right away.
                PlayerPrefs.SetString("openedElements", openedElements.Print());
                PlayerPrefs.Save();
            }
        }

        void SetupDefaultPreferences()
        {
            // -1 marks a key that was never written, because GetInt returns the given default for
            // a missing key; an existing value, including 0, is kept.
            int requiredElementsForFreeNation = PlayerPrefs.GetInt(requiredElementsForFreeKey, -1);
            if (requiredElementsForFreeNation == -1)
            {
                PlayerPrefs.SetInt(requiredElementsForFreeKey, GameData.FreeNationUnlock);
            }
        }

        public void SaveStatusElements()
        {
            // Rebuilds the whole progress blob from memory. Every nation and group is written even
            // when it has no open elements, but only open elements are listed, each with its open
            // date.
            JSONObject jNations = new JSONObject(JSONObject.Type.ARRAY);
            foreach (var itNation in Nations)
            {
                JSONObject jNation = new JSONObject(JSONObject.Type.OBJECT);
                jNations.Add(jNation);
                Nation nation = itNation.Value;

                jNation.AddField("id", nation.Id);

                JSONObject jGroups = new JSONObject(JSONObject.Type.ARRAY);
                jNation.AddField("groups", jGroups);

                foreach (var itGroups in nation.Groups)
                {
                    JSONObject jGroup = new JSONObject(JSONObject.Type.OBJECT);
                    jGroups.Add(jGroup);
                    GroupElements group = itGroups.Value;

                    jGroup.AddField("id", group.Id);

                    JSONObject jElements = new JSONObject(JSONObject.Type.ARRAY);
                    jGroup.AddField("el", jElements);

                    foreach (Element element in group.Elements)
                    {
                        if (!element.IsOpen())
                        {
                            continue;
                        }
                        JSONObject jElement = new JSONObject(JSONObject.Type.OBJECT);
                        jElements.Add(jElement);
                        jElement.AddField("id", element.Id);
                        // The date is saved as text and read back with long.Parse in
                        // loadElementsStateFromPreferences.
                        jElement.AddField("date", element.getDateIsOpen().ToString());
                    }
                }
            }
            PlayerPrefs.SetString("openedElements", jNations.Print());
            PlayerPrefs.Save();
        }

        public GroupElementLayout GetMatchedLayout(int count)
        {
            GroupElementLayout matched = null;
            // Returns the last layout whose Count equals count, otherwise the first layout, or
            // null when there are no layouts. With counts 3, 5 and 7, count 5 gives the 5 layout
            // and count 9 gives the 3 layout.
            foreach (var layout in Instance.GroupElementLayouts)
            {
                if (layout.Count == count || matched == null)
                {
                    matched = layout;
                }
            }
            return matched;
        }

        public void AddCombination(ElementCombination ec)
        {
            Element compA = ec.componentA;
            Element compB = ec.componentB;
            // Recipes that lack a component are left out of the dictionary.
            if (compA == null || compB == null)
            {
                return;
            }

            // The 7 is only the initial capacity; longer keys still build.
            StringBuilder keyCombinationAb = new StringBuilder(7);
            keyCombinationAb.Append(compA.Id).Append(':').Append(compB.Id);
            // Checking both "A:B" and "B:A" keeps one entry per unordered pair, so the first
            // recipe for a pair wins and later ones are logged and skipped.
            if (_hashCombinations.ContainsKey(keyCombinationAb.ToString()))
            {
                Debug.LogWarning("Not unique combination (" + compA.Id + " + " + compB.Id + ") skiped.");
            }
            else
            {
                StringBuilder keyCombinationBa = new StringBuilder(7);
                keyCombinationBa.Append(compB.Id).Append(':').Append(compA.Id);

                if (_hashCombinations.ContainsKey(keyCombinationBa.ToString()))
                {
                    Debug.LogWarning("Not unique combination (" + compA.Id + " + " + compB.Id + ") skiped.");
                }
                else
                {
                    _hashCombinations.Add(keyCombinationAb.ToString(), ec);
                }
            }
        }

        public ElementCombination FindValidCombination(Element a, Element b)
        {
            StringBuilder keyCombinationAb = new StringBuilder(7);
            keyCombinationAb.Append(a.Id).Append(':').Append(b.Id);
            // Tries "a:b", then "b:a", because the dictionary holds the pair in whichever order it
            // was first added; e.g. ids 3 and 12 look up "3:12", then "12:3".
            if (_hashCombinations.ContainsKey(keyCombinationAb.ToString()))
            {
                return _hashCombinations[keyCombinationAb.ToString()];
            }

            StringBuilder keyCombinationBa = new StringBuilder(7);
            keyCombinationBa.Append(b.Id).Append(':').Append(a.Id);
            if (_hashCombinations.ContainsKey(keyCombinationBa.ToString()))
            {
                return _hashCombinations[keyCombinationBa.ToString()];
            }
            return null;
        }

        public List<ElementCombination> FindValidCombinations(Element a, Element b, bool withNewElements)
        {
            List<ElementCombination> comps = new List<ElementCombination>();
            // Scans the full list by reference, so unlike FindValidCombination it returns every
            // recipe for the pair, including ones the dictionary skipped. With withNewElements
            // set, it keeps only recipes that have at least one unopened result.
            foreach (ElementCombination e in Combinations)
            {
                if ((e.componentA == a && e.componentB == b) || (e.componentA == b && e.componentB == a))
                {
                    if (!withNewElements)
                    {
                        comps.Add(e);
                    }
                    else if (e.HasNewElement())
                    {
                        comps.Add(e);
                    }
                }
            }
            return comps;
        }

        public List<ElementCombination> GetAllCombination(Element element)
        {
            List<ElementCombination> comps = new List<ElementCombination>();
            foreach (ElementCombination e in Combinations)
            {
                // Matches recipes in which element is either component.
                if (e.componentA == element || e.componentB == element)
                {
                    comps.Add(e);
                }
            }
            return comps;
        }

        /// <summary>
        /// Awake on this object has already created the collections that loading fills.
        /// </summary>
        void Start()
        {
            LoadData();
        }

        void Awake()
        {
            // Keeps this object across scene loads and exposes it as Instance before its data is
            // loaded.
            DontDestroyOnLoad(this);
            Instance = this;
            Nations = new Dictionary<int, Nation>();
            Combinations = new List<ElementCombination>();
            _hashCombinations = new Dictionary<string, ElementCombination>();
            GroupElementLayouts = new List<GroupElementLayout>();
        }

        public void LoadData()
        {
            // Restoring progress needs the elements built by loadDataFile, and loadDataFile itself
            // reads saved store state through GetNationAccess.
            loadDataFile();
            loadGroupLayouts();
            loadElementsStateFromPreferences();
            SetupDefaultPreferences();
        }

        private JSONObject getStoreData()
        {
            // If the stored text fails to parse, this returns the empty object and deletes the bad
            // value, so later reads start from "{}".
            JSONObject jsonData = new JSONObject();
            try
            {
                string storeData = PlayerPrefs.GetString("storeData", "{}");
                jsonData = new JSONObject(storeData);
            }
            catch (Exception e)
            {
                Debug.Log("Exception in getStoreData: " + e.Message);
                PlayerPrefs.DeleteKey("storeData");
            }

            return jsonData;
        }

        private void saveStoreData(JSONObject data)
        {
            // Replaces the whole blob each time; every writer first reads it, changes one field
            // and writes it all back.
            PlayerPrefs.SetString("storeData", data.ToString());
            PlayerPrefs.Save();
        }

        public void EnableElementBordersOn(float enabledOnSeconds, string borderProductId)
        {
            JSONObject jBorder = new JSONObject(JSONObject.Type.OBJECT);

            JSONObject jsonData = getStoreData();

            DateTime now = DateTime.Now;
            // Both times are stored with DateTime.ToString and read back with DateTime.Parse. A
            // new call overwrites the previous window rather than extending it; e.g.
            // enabledOnSeconds 86400 puts disabled_at one day from now.
            jBorder.AddField("enabled_at", now.ToString());
            jBorder.AddField("disabled_at", now.AddSeconds(enabledOnSeconds).ToString());
            jBorder.AddField("border_prod_id", borderProductId);
            jsonData.SetField(borderProductId, jBorder);
            saveStoreData(jsonData);
        }

        public bool GetItemStatus(string productId)
        {
            JSONObject jsonData = getStoreData();
            JSONObject status = jsonData.GetField(productId);
            // A missing field counts as false.
            if (status != null && status.b)
            {
                return true;
            }
            return false;
        }

        public void UpdateItemStatus(string productId, bool status)
        {
            JSONObject jsonData = getStoreData();
            jsonData.SetField(productId, status);
            saveStoreData(jsonData);
        }

        public void OpenNationFree(UNLOCKABLE_NATIONS nation)
        {
            // Each free unlock raises the requirement by FreeNationUnlock, e.g. 75 becomes 150.
            int requiredElementsForFreeNationValue = RequiredElementsForFreeNation + FreeNationUnlock;
            PlayerPrefs.SetInt(requiredElementsForFreeKey, requiredElementsForFreeNationValue);

            UpdateNationAccess(nation, NationAccess.Opened);
        }

        public void UpdateNationAccess(UNLOCKABLE_NATIONS nation, NationAccess access)
        {
            string productId = null;

            // Only Germany and USA change a nation's Access and save it; for any other value only
            // the callback below fires.
            switch (nation)
            {
                case UNLOCKABLE_NATIONS.Germany: {
                        productId = "nation.germany.unlock";
                        GERMANY.Access = access;
                        break;
                    }
                case UNLOCKABLE_NATIONS.USA: {
                        productId = "nation.usa.unlock";
                        USA.Access = access;
                        break;
                    }
            }

            if (!string.IsNullOrEmpty(productId))
            {
                JSONObject jsonData = getStoreData();
                // Saved as the enum's int value under the product id, which GetNationAccess reads
                // back.
                jsonData.SetField(productId, (int)access);
                saveStoreData(jsonData);
            }
            

            if (OnNationUpdate != null) OnNationUpdate();
        }

        public NationAccess GetNationAccess(UNLOCKABLE_NATIONS nation)
        {
            string productId = string.Empty;
            switch (nation)
            {
                case UNLOCKABLE_NATIONS.Germany:
                    {
                        productId = "nation.germany.unlock";
                        break;
                    }
                case UNLOCKABLE_NATIONS.USA:
                    {
                        productId = "nation.usa.unlock";
                        break;
                    }
            }

            if (!string.IsNullOrEmpty(productId))
            {
                JSONObject jsonData = getStoreData();
                JSONObject access = jsonData.GetField(productId);
                if (access != null)
                {
                    // The stored number is cast back to the enum.
                    var nationAccess = (NationAccess)(int)access.n;
                    return nationAccess;
                }
            }

            // A missing saved value, or any nation other than Germany or USA, reads as
            // NotPurchased.
            return NationAccess.NotPurchased;
        }

        public TimeSpan BordersEnabledTimeLeft(string borderProductId)
        {
            JSONObject jsonData = getStoreData();

            TimeSpan result = new TimeSpan(0);
            if (jsonData.HasField(borderProductId))
            {
                JSONObject jBorder = jsonData.GetField(borderProductId);
                if (jBorder.HasFields(new string[] { "enabled_at", "disabled_at" }))
                {
                    DateTime disableAt = DateTime.Parse(jBorder.GetField("disabled_at").str);
                    // Negative once the window has passed; that case, like a missing or incomplete
                    // record, ends as zero below.
                    result = disableAt - DateTime.Now;
                }
            }

            if (result.TotalSeconds > 0)
            {
                return result;
            }
            return TimeSpan.Zero;
        }

        public bool BordersIsEnabled(string productId)
        {
            return BordersEnabledTimeLeft(productId).TotalSeconds > 0;
        }

        public bool TutorialIsEnabled()
        {
            // A missing key reads as 0, so the tutorial and each hint stay enabled until 1 is
            // stored.
            return PlayerPrefs.GetInt(completedTutorialKey) != 1;
        }

        public void SetTutorialCompleted(bool isCompleted = true)
        {
            if (isCompleted)
            {
                PlayerPrefs.SetInt(completedTutorialKey, 1);
            }
            else
            {
                // Deleting the key turns the tutorial back on.
                PlayerPrefs.DeleteKey(completedTutorialKey);
            }
        }

        public bool TutorialHintTwoElementsIsEnabled()
        {
            return PlayerPrefs.GetInt(twoElementsHintKey) != 1;
        }

        public void SetTutorialHintTwoElementsDisabled()
        {
            PlayerPrefs.SetInt(twoElementsHintKey, 1);
        }

        public bool TutorialElementDetailsIsEnabled()
        {
            return PlayerPrefs.GetInt(elementDetailsKey) != 1;
        }

        public void SetTutorialElementDetailsDisabled()
        {
            PlayerPrefs.SetInt(elementDetailsKey, 1);
        }

        public bool TutorialIsActiveTipIsEnabled()
        {
            return PlayerPrefs.GetInt(tutorialKeyIsActiveTip) != 1;
        }

        public void SetTutorialIsActiveTipDisabled()
        {
            PlayerPrefs.SetInt(tutorialKeyIsActiveTip, 1);
        }

        private DateTime GetBrokerAdsLastUsedTime(string itemId)
        {
            string key = string.Format(brokerAdsLastTimeKey, itemId);
            // A missing key reads as "0", which returns DateTime.MinValue.
            string lastTimeData = PlayerPrefs.GetString(key, "0");
            if (lastTimeData == "0")
            {
                return DateTime.MinValue;
            }
            long lastMillis = System.Convert.ToInt64(lastTimeData);
            // The stored text is a DateTime.ToBinary value written by UpdateBrokerAdsLastUsedTime,
            // decoded here with FromBinary.
            return DateTime.FromBinary(lastMillis);
        }

        public void UpdateBrokerAdsLastUsedTime(string itemId)
        {
            string key = string.Format(brokerAdsLastTimeKey, itemId);
            DateTime now = DateTime.Now;
            PlayerPrefs.SetString(key, now.ToBinary().ToString());
        }

        public TimeSpan GetBrokerAdsTimeForNext(string itemId)
        {
            DateTime now = DateTime.Now;
            DateTime lastTime = GetBrokerAdsLastUsedTime(itemId);

            // Item ids other than these three get a zero cooldown, so they are always available.
            int totalSeconds = 0;
            switch (itemId)
            {
                case "tip.element.item":
                    {
                        totalSeconds = 3600;
                        break;
                    }
                case "tip.combination.item":
                    {
                        totalSeconds = 10800;
                        break;
                    }
                case "tip.group.item":
                    {
                        totalSeconds = 7200;
                        break;
                    }
            }

            // The remaining time is the cooldown minus the time since last use, clamped to between
            // 0 and the cooldown. E.g. tip.element.item used 1000 s ago leaves 3600 - 1000 = 2600
            // s, and a last-use time in the future caps at 3600.
            int delaySeconds = Mathf.Clamp((int)(totalSeconds - (now - lastTime).TotalSeconds), 0, totalSeconds);
            return new TimeSpan(0, 0, 0, delaySeconds);
        }

        public bool IsBrokerAdsAvailable(string itemId)
        {
            return GetBrokerAdsTimeForNext(itemId).TotalSeconds <= 0;
        }
    }
}
