/*
 * Reads save data stored in PlayerPrefs under the v1 keys and replays it into the current game.
 * Purchases become successful payment actions, opened elements become unlocked countries and saved
 * recipes, and the tutorial flag marks the tutorial done. ConvertSavedData runs the three loaders
 * in that order and leaves the keys in place, while CleanV1Data removes the purchase and element
 * keys afterwards. SetDataV1 writes sample data in the same shapes for testing.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace V1
{
    public static class Data
    {
        public static readonly string KV1OpenedElementsStorageKey = "openedElements";
        public static readonly string KV1PurchasesStorageKey = "storeData";
        public static readonly string KV1TutorialCompletedKey = "tutorialCompleted";

        /// <summary>
        /// Returns true when either the element key or the purchase key exists. The tutorial key
        /// alone does not count, so after CleanV1Data this returns false.
        /// </summary>
        public static bool HasSaveData()
        {
            return PlayerPrefs.HasKey(KV1OpenedElementsStorageKey) || PlayerPrefs.HasKey(KV1PurchasesStorageKey);
        }

        private static void LoadPurchases()
        {
            // A missing key defaults to an empty object, which has no keys and so dispatches
            // nothing.
            var saveData = PlayerPrefs.GetString(KV1PurchasesStorageKey, "{}");

            var jsonData = new JSONObject(saveData);

            // Only the top-level keys are used, each as a payment id. Their values are ignored,
            // and every key is reported as a successful store payment.
            foreach (var key in jsonData.keys)
                Flux.Main.Dispatch(
                    new BrokerActions.ProcessPayment
                    {
                        Success = true,
                        Provider = PaymentProvider.Store,
                        Message = string.Empty,
                        PaymentId = key,
                        ReasonFailed = PurchaseFailureReason.Unknown
                    });
        }

        private static void LoadOpenedElements()
        {
            var saveData = PlayerPrefs.GetString(KV1OpenedElementsStorageKey, string.Empty);

            var jsonData = new JSONObject(saveData);

            // A null parse result ends the load here, with nothing unlocked.
            if (jsonData.IsNull)
            {
                return;
            }

            // Any exception stops the remaining countries and groups, but unlocks and recipes
            // already saved stay in effect. The error is logged rather than rethrown.
            try
            {
                foreach (var country in jsonData.list)
                {
                    var countryId = (int)country.GetField("id").n;
                    // Country ids 250 and 81 are skipped entirely, and none of their groups are
                    // read.
                    if (countryId == 250 || countryId == 81) continue;

                    foreach (var group in country.GetField("groups").list)
                    {
                        var elements = group.GetField("el").list;
                        // The country is unlocked once for every group with at least one element,
                        // so the same country may be unlocked several times.
                        if (elements.Count > 0) Game.UnlockCountry(Game.GetCountryById(countryId).CountryCode);

                        foreach (var element in elements)
                        {
                            var elementId = (int)element.GetField("id").n;
                            // Elements that have no source recipe are skipped silently.
                            var recipe = Game.GetSourceRecipeByElement(elementId);
                            if (recipe != null)
                                Game.SaveRecipe(recipe);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("V1.Data.LoadOpenedElements failed: " + e.Message);
                Debug.LogException(e);
            }
        }

        private static void LoadTutorial()
        {
            // GetInt returns 0 for a missing key, so when no flag is stored the tutorial stays
            // incomplete.
            var isComplete = PlayerPrefs.GetInt(KV1TutorialCompletedKey) != 0;
            if (isComplete)
            {
                Game.SetTutorialCompleted();
            }
        }

        public static void ConvertSavedData()
        {
            Debug.Log("Converting saved data from v1...");
            LoadPurchases();
            LoadOpenedElements();
            LoadTutorial();
        }

        public static void CleanV1Data()
        {
            Debug.Log("Cleaning saved data from v1...");
            PlayerPrefs.DeleteKey(KV1PurchasesStorageKey);
            PlayerPrefs.DeleteKey(KV1OpenedElementsStorageKey);
        }

        public static void SetDataV1()
        {
            // Overwrites all three v1 keys. Afterwards HasSaveData returns true, and
            // ConvertSavedData has purchases, elements and a completed tutorial to replay.
            PlayerPrefs.SetString(KV1PurchasesStorageKey,
                "{\"border.duplicatenew\":{\"enabled_at\":\"5/17/2018 4:27:42 PM\",\"disabled_at\":\"5/17/2018 5:27:42 PM\",\"border_prod_id\":\"border.duplicatenew\"},\"nation.germany.unlock\":1}");
            PlayerPrefs.SetString(KV1OpenedElementsStorageKey,
                "[{\"id\":252,\"groups\":[]},{\"id\":81,\"groups\":[]},{\"id\":130,\"groups\":[{\"id\":133,\"el\":[]},{\"id\":139,\"el\":[]},{\"id\":135,\"el\":[{\"id\":175,\"date\":\"1526563581\"}]},{\"id\":136,\"el\":[{\"id\":182,\"date\":\"182\"},{\"id\":183,\"date\":\"1516622266\"}]},{\"id\":137,\"el\":[{\"id\":192,\"date\":\"192\"},{\"id\":197,\"date\":\"1516622350\"}]},{\"id\":138,\"el\":[{\"id\":202,\"date\":\"202\"}]},{\"id\":140,\"el\":[]},{\"id\":141,\"el\":[]},{\"id\":142,\"el\":[]},{\"id\":143,\"el\":[{\"id\":243,\"date\":\"243\"}]},{\"id\":132,\"el\":[]},{\"id\":134,\"el\":[]}]},{\"id\":878,\"groups\":[{\"id\":879,\"el\":[]},{\"id\":920,\"el\":[{\"id\":928,\"date\":\"928\"}]},{\"id\":947,\"el\":[]},{\"id\":958,\"el\":[]},{\"id\":978,\"el\":[{\"id\":979,\"date\":\"1526563740\"}]},{\"id\":987,\"el\":[{\"id\":992,\"date\":\"992\"}]},{\"id\":888,\"el\":[{\"id\":892,\"date\":\"892\"}]},{\"id\":899,\"el\":[]},{\"id\":910,\"el\":[]},{\"id\":968,\"el\":[]},{\"id\":929,\"el\":[]},{\"id\":939,\"el\":[{\"id\":942,\"date\":\"942\"}]}]},{\"id\":251,\"groups\":[{\"id\":1243,\"el\":[]},{\"id\":1241,\"el\":[]},{\"id\":1240,\"el\":[{\"id\":1252,\"date\":\"1252\"}]},{\"id\":1242,\"el\":[]},{\"id\":1244,\"el\":[]},{\"id\":1245,\"el\":[]},{\"id\":1246,\"el\":[]},{\"id\":1247,\"el\":[{\"id\":1309,\"date\":\"1309\"}]},{\"id\":1249,\"el\":[]},{\"id\":1250,\"el\":[{\"id\":1325,\"date\":\"1325\"}]},{\"id\":1248,\"el\":[{\"id\":1333,\"date\":\"1333\"}]},{\"id\":1251,\"el\":[]}]}]");
            PlayerPrefs.SetInt(KV1TutorialCompletedKey, 1);
        }
    }
}
