using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's progress: one transaction per element found, the unlocked achievements and the
/// tutorial flag. Saved under "tanks.history".
/// </summary>
[Serializable]
public class HistoryContainer
{
    [Serializable]
    public class Transaction
    {
        /// <summary>
        /// Day index: epoch milliseconds divided by the milliseconds of a day.
        /// </summary>
        public long Time;
        /// <summary>
        /// Hash code (the id) of the element's nation.
        /// </summary>
        public int Filter;
        /// <summary>
        /// Hash code of the recipe that made the element; 0 for a basic element.
        /// </summary>
        public int Recipe;
        public int Element;
        public int Group;
    }

    public List<Transaction> Transactions = new List<Transaction>();
    public List<int> Achievements = new List<int>();
    public bool IsTutorialCompleted;

    public void AddTransaction(Transaction transaction)
    {
        Transactions.Add(transaction);
    }

    /// <summary>
    /// All transactions for -1, else those of one nation.
    /// </summary>
    public IEnumerable<Transaction> GetTransactions(int filter = -1)
    {
        return filter == -1 ? Transactions : Transactions.Where(t => t.Filter == filter);
    }

    public void AddAchievement(params int[] ids)
    {
        Achievements.AddRange(ids.Where(id => !Achievements.Contains(id)));
    }

    public IEnumerable<int> GetAllAchievements()
    {
        return Achievements;
    }

    public bool IsContainsAchievement(int id)
    {
        return Achievements.Contains(id);
    }
}
