/*
 * Defines the game's achievements as static instances, each pairing a numeric id with a callback
 * that inspects an ElementCombination, whose result holds the elements just produced, and decides
 * whether the achievement is earned. The callbacks read global state through GameData.Instance,
 * either looking up elements by id with findElements and testing IsOpen, or walking a nation's
 * Groups and their Elements. The List property gathers the instances lazily into one shared list
 * in a fixed order, and Image loads each achievement's sprite by its id. checkIsComplete only
 * evaluates a rule; nothing here records that an achievement was granted.
 */
using ru.cyvomex.tanks.datahelpers;
using System.Collections.Generic;
using UnityEngine;

namespace ru.cyvomex.tanks.achievement
{
    /// <summary>
    /// One achievement: a read-only id plus the rule that decides completion; the static fields
    /// below hold the instances the game uses.
    /// </summary>
    public class Achievement
    {

        /// <summary>
        /// Identifies the achievement and also forms its sprite resource path, so it must match an
        /// image under Images/Achievement.
        /// </summary>
        public readonly int id;
        /// <summary>
        /// Rule evaluated on every check; it receives the combination and returns true when the
        /// achievement condition holds.
        /// </summary>
        private readonly checkCompleteAchievement callbackCheckComplete;

        public Achievement(int id, checkCompleteAchievement callbackCheckComplete)
        {
            this.id = id;
            this.callbackCheckComplete = callbackCheckComplete;
        }

        /// <summary>
        /// Built on first access and kept in the static list field, so every later call returns the
        /// same List instance, and adding to or removing from it changes what every caller sees.
        /// Order follows the ids: 1 to 12, then 201 to 208, then 301 to 306, 26 entries in all.
        /// </summary>
        public static List<Achievement> List
        {
            get
            {
                if (list == null)
                {
                    list = new List<Achievement>();
                    list.Add(ACHIEVEMENT_1);
                    list.Add(ACHIEVEMENT_2);
                    list.Add(ACHIEVEMENT_3);
                    list.Add(ACHIEVEMENT_4);
                    list.Add(ACHIEVEMENT_5);
                    list.Add(ACHIEVEMENT_6);
                    list.Add(ACHIEVEMENT_7);
                    list.Add(ACHIEVEMENT_8);
                    list.Add(ACHIEVEMENT_9);
                    list.Add(ACHIEVEMENT_10);
                    list.Add(ACHIEVEMENT_11);
                    list.Add(ACHIEVEMENT_12);
                    list.Add(ACHIEVEMENT_201);
                    list.Add(ACHIEVEMENT_202);
                    list.Add(ACHIEVEMENT_203);
                    list.Add(ACHIEVEMENT_204);
                    list.Add(ACHIEVEMENT_205);
                    list.Add(ACHIEVEMENT_206);
                    list.Add(ACHIEVEMENT_207);
                    list.Add(ACHIEVEMENT_208);
                    list.Add(ACHIEVEMENT_301);
                    list.Add(ACHIEVEMENT_302);
                    list.Add(ACHIEVEMENT_303);
                    list.Add(ACHIEVEMENT_304);
                    list.Add(ACHIEVEMENT_305);
                    list.Add(ACHIEVEMENT_306);
                }
                return list;
            }
        }

        /// <summary>
        /// Loads the sprite again on every get, with no caching; for id 203 the path is
        /// Images/Achievement/achievement.203 inside a Resources folder, and Unity returns null
        /// when no such sprite exists.
        /// </summary>
        public Sprite Image
        {
            get
            {
                return Resources.Load<Sprite>("Images/Achievement/achievement." + this.id);
            }
        }

        /// <summary>
        /// Passes the combination straight to the stored rule; any exception the rule does not
        /// catch itself reaches the caller.
        /// </summary>
        public bool checkIsComplete(ElementCombination combination)
        {
            return callbackCheckComplete.Invoke(combination);
        }

        /// <summary>
        /// Earned whenever the result contains element 144; whether that element was already open
        /// before this combination is not considered.
        /// </summary>
        public static Achievement ACHIEVEMENT_1 = new Achievement(1, delegate (ElementCombination combination) {
            foreach (Element element in combination.result)
            {
                if (element.Id == 144)
                {
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Counts opened groups of the USSR nation and is earned at 8 or more, but only when the
        /// first result element belongs to that nation, so only USSR combinations can complete it.
        /// </summary>
        public static Achievement ACHIEVEMENT_2 = new Achievement(2, delegate (ElementCombination combination) {
            try
            {
                Nation nation = GameData.Instance.USSR;
                // Only result[0] decides the nation; an empty result or an element without a Group
                // throws here, and the catch below turns that into a logged false.
                if (combination.result[0].Group.Nation != nation)
                {
                    return false;
                }
                int count = 0;
                foreach (KeyValuePair<int, GroupElements> entry in nation.Groups)
                {
                    GroupElements group = entry.Value;
                    if (group.isOpened())
                    {
                        count++;
                    }
                }
                // Example: with 7 opened groups this returns false, and the combination that opens
                // the eighth makes it true; the count uses isOpened on each group, not the state
                // of its elements.
                return count >= 8;
            }
            catch (System.Exception ex)
            {
                // A failure is logged through Unity and treated as not completed, so the caller
                // still gets a plain false.
                Debug.LogException(ex);
            }
            return false;
        });

        /// <summary>
        /// Earned when either element 152 or 170 appears in the result while the other one is
        /// already open, so the pair can be finished in either order.
        /// </summary>
        public static Achievement ACHIEVEMENT_3 = new Achievement(3, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (element.Id == 152 && GameData.Instance.findElements(170).IsOpen())
                {
                    return true;
                }
                if (element.Id == 170 && GameData.Instance.findElements(152).IsOpen())
                {
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Sums open elements across all USSR groups and needs at least 25; it is tested only when
        /// the first result element is from the USSR nation, and it has no try block, so exceptions
        /// here reach the caller.
        /// </summary>
        public static Achievement ACHIEVEMENT_4 = new Achievement(4, delegate (ElementCombination combination) {
            int count = 0;
            Nation nation = GameData.Instance.USSR;
            if (combination.result[0].Group.Nation != nation)
            {
                return false;
            }
            foreach (KeyValuePair<int, GroupElements> entry in nation.Groups)
            {
                GroupElements group = entry.Value;
                foreach (Element element in group.Elements)
                {
                    if (element.IsOpen())
                    {
                        count++;
                    }
                }
            }
            return count >= 25;
        });

        /// <summary>
        /// Earned as soon as either element 153 or 154 is in the result.
        /// </summary>
        public static Achievement ACHIEVEMENT_5 = new Achievement(5, delegate (ElementCombination combination) {
            foreach (Element element in combination.result)
            {
                if(element.Id == 153 || element.Id == 154)
                {
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Same count as achievement 4 with a threshold of 50 open USSR elements; for example 49
        /// open elements gives false and the next opened one gives true.
        /// </summary>
        public static Achievement ACHIEVEMENT_6 = new Achievement(6, delegate (ElementCombination combination) {
            int count = 0;
            Nation nation = GameData.Instance.USSR;
            if (combination.result[0].Group.Nation != nation)
            {
                return false;
            }
            foreach (KeyValuePair<int, GroupElements> entry in nation.Groups)
            {
                GroupElements group = entry.Value;
                foreach (Element element in group.Elements)
                {
                    if (element.IsOpen())
                    {
                        count++;
                    }
                }
            }
            return count >= 50;
        });

        /// <summary>
        /// Ids that must all be open for achievement 7; their order in the set does not matter
        /// because every id is checked.
        /// </summary>
        private static HashSet<int> needElementsToAchievement7 = new HashSet<int>() { 146, 147, 148, 149, 144, 152, 150, 151, 145 };
        public static Achievement ACHIEVEMENT_7 = new Achievement(7, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                // The full check runs only when the result contains at least one id of the set, so
                // unrelated combinations never trigger the lookups.
                if (needElementsToAchievement7.Contains(element.Id))
                {
                    // Checks every required id, including any that was just produced, and fails on
                    // the first one that is not open.
                    foreach (int id in needElementsToAchievement7)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    // Returns on the first matching result element, since the outcome of the
                    // full-set check does not depend on which member triggered it.
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Earned when element 217 is in the result.
        /// </summary>
        public static Achievement ACHIEVEMENT_8 = new Achievement(8, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (element.Id == 217)
                {
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Required ids for achievement 9, checked with the same trigger-then-verify pattern as
        /// achievement 7.
        /// </summary>
        private static HashSet<int> needElementsToAchievement9 = new HashSet<int>() { 231, 226, 241 };
        public static Achievement ACHIEVEMENT_9 = new Achievement(9, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement9.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement9)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Required ids for achievement 10; one of them must be in the result and all three must be
        /// open.
        /// </summary>
        private static HashSet<int> needElementsToAchievement10 = new HashSet<int>() { 162, 164, 168 };
        public static Achievement ACHIEVEMENT_10 = new Achievement(10, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement10.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement10)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Nine required ids for achievement 11; one must appear in the result and all nine must be
        /// open.
        /// </summary>
        private static HashSet<int> needElementsToAchievement11 = new HashSet<int>() { 153, 161, 154, 158, 155, 156, 159, 160, 157 };
        public static Achievement ACHIEVEMENT_11 = new Achievement(11, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement11.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement11)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Earned only when every element of every USSR group is open, tested when the first result
        /// element is from that nation; the first closed element ends the scan with false.
        /// </summary>
        public static Achievement ACHIEVEMENT_12 = new Achievement(12, delegate (ElementCombination combination) {
            try
            {
                Nation nation = GameData.Instance.USSR;
                if (combination.result[0].Group.Nation != nation)
                {
                    return false;
                }
                foreach (KeyValuePair<int, GroupElements> entry in nation.Groups)
                {
                    GroupElements group = entry.Value;
                    foreach (Element element in group.Elements)
                    {
                        if (!element.IsOpen())
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
            return false;
        });

        /// <summary>
        /// Required ids for achievement 201, using the same trigger-then-verify pattern.
        /// </summary>
        private static HashSet<int> needElementsToAchievement201 = new HashSet<int>() { 904, 889, 890 };
        public static Achievement ACHIEVEMENT_201 = new Achievement(201, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement201.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement201)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// A set with one id, so this reduces to element 962 being in the result and open.
        /// </summary>
        private static HashSet<int> needElementsToAchievement202 = new HashSet<int>() { 962 };
        public static Achievement ACHIEVEMENT_202 = new Achievement(202, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement202.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement202)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// The ten ids 900 to 909, all of which must be open once one of them is produced.
        /// </summary>
        private static HashSet<int> needElementsToAchievement203 = new HashSet<int>() { 900, 901, 902, 903, 904, 905, 906, 907, 908, 909 };
        public static Achievement ACHIEVEMENT_203 = new Achievement(203, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement203.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement203)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Both ids 911 and 912 must be open, checked when either one appears in the result.
        /// </summary>
        private static HashSet<int> needElementsToAchievement204 = new HashSet<int>() { 912, 911 };
        public static Achievement ACHIEVEMENT_204 = new Achievement(204, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement204.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement204)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// The ten ids 948 to 957, all of which must be open once one of them is produced.
        /// </summary>
        private static HashSet<int> needElementsToAchievement205 = new HashSet<int>() { 948, 949, 950, 951, 952, 953, 954, 955, 956, 957 };
        public static Achievement ACHIEVEMENT_205 = new Achievement(205, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement205.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement205)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });


        /// <summary>
        /// Both ids 923 and 925 must be open, checked when either one appears in the result.
        /// </summary>
        private static HashSet<int> needElementsToAchievement206 = new HashSet<int>() { 923, 925 };
        public static Achievement ACHIEVEMENT_206 = new Achievement(206, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement206.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement206)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// A set with one id, so this reduces to element 891 being in the result and open.
        /// </summary>
        private static HashSet<int> needElementsToAchievement207 = new HashSet<int>() { 891 };
        public static Achievement ACHIEVEMENT_207 = new Achievement(207, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement207.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement207)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Same full-completion rule as achievement 12, applied to the GERMANY nation; errors are
        /// logged and give false.
        /// </summary>
        public static Achievement ACHIEVEMENT_208 = new Achievement(208, delegate (ElementCombination combination) {
            try
            {
                Nation nation = GameData.Instance.GERMANY;
                if (combination.result[0].Group.Nation != nation)
                {
                    return false;
                }
                foreach (KeyValuePair<int, GroupElements> entry in nation.Groups)
                {
                    GroupElements group = entry.Value;
                    foreach (Element element in group.Elements)
                    {
                        if (!element.IsOpen())
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
            return false;
        });

        /// <summary>
        /// Full-completion rule for the USA nation: every element in every USA group must be open.
        /// </summary>
        public static Achievement ACHIEVEMENT_301 = new Achievement(301, delegate (ElementCombination combination) {
            try
            {
                Nation nation = GameData.Instance.USA;
                if (combination.result[0].Group.Nation != nation)
                {
                    return false;
                }
                foreach (KeyValuePair<int, GroupElements> entry in nation.Groups)
                {
                    GroupElements group = entry.Value;
                    foreach (Element element in group.Elements)
                    {
                        if (!element.IsOpen())
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Debug.LogException(ex);
            }
            return false;
        });

        /// <summary>
        /// Five required ids for achievement 302; one must be in the result and all five must be
        /// open.
        /// </summary>
        private static HashSet<int> needElementsToAchievement302 = new HashSet<int>() { 1308, 1306, 1445, 1290, 1293 };
        public static Achievement ACHIEVEMENT_302 = new Achievement(302, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (needElementsToAchievement302.Contains(element.Id))
                {
                    foreach (int id in needElementsToAchievement302)
                    {
                        if (!GameData.Instance.findElements(id).IsOpen())
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Earned when element 1350 is in the result.
        /// </summary>
        public static Achievement ACHIEVEMENT_303 = new Achievement(303, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (element.Id == 1350)
                {
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// USA counterpart of achievement 4: at least 25 open elements across all USA groups,
        /// tested only for USA combinations.
        /// </summary>
        public static Achievement ACHIEVEMENT_304 = new Achievement(304, delegate (ElementCombination combination) {
            int count = 0;
            Nation nation = GameData.Instance.USA;
            if (combination.result[0].Group.Nation != nation)
            {
                return false;
            }
            foreach (KeyValuePair<int, GroupElements> entry in nation.Groups)
            {
                GroupElements group = entry.Value;
                foreach (Element element in group.Elements)
                {
                    if (element.IsOpen())
                    {
                        count++;
                    }
                }
            }
            return count >= 25;
        });

        /// <summary>
        /// USA counterpart of achievement 6, needing 50 open USA elements.
        /// </summary>
        public static Achievement ACHIEVEMENT_305 = new Achievement(305, delegate (ElementCombination combination) {
            int count = 0;
            Nation nation = GameData.Instance.USA;
            if (combination.result[0].Group.Nation != nation)
            {
                return false;
            }
            foreach (KeyValuePair<int, GroupElements> entry in nation.Groups)
            {
                GroupElements group = entry.Value;
                foreach (Element element in group.Elements)
                {
                    if (element.IsOpen())
                    {
                        count++;
                    }
                }
            }
            return count >= 50;
        });

        /// <summary>
        /// Earned when element 1358 is in the result.
        /// </summary>
        public static Achievement ACHIEVEMENT_306 = new Achievement(306, delegate (ElementCombination combination)
        {
            foreach (Element element in combination.result)
            {
                if (element.Id == 1358)
                {
                    return true;
                }
            }
            return false;
        });

        /// <summary>
        /// Backing field for List; it is declared last, so its null initializer runs after every
        /// achievement field is created, and the first List call fills it with finished instances.
        /// </summary>
        private static List<Achievement> list=null;
    }
}
