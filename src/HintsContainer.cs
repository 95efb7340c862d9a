using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Per hint kind: the balance of hints, the time a border stays active until, and the time its
/// cooldown ends; times are epoch milliseconds. Saved under "tanks.hints".
/// </summary>
[Serializable]
public class HintsContainer
{
    [Serializable]
    public class Item
    {
        public Hints Hint;
        public int Balance;
        public long ActiveUntil;
        public long CooldownUntil;
    }

    public List<Item> Items = new List<Item>();

    private Item Get(Hints hint)
    {
        var item = Items.FirstOrDefault(i => i.Hint == hint);
        if (item == null)
        {
            item = new Item {Hint = hint};
            Items.Add(item);
        }
        return item;
    }

    /// <summary>
    /// Time is added to what is left, or starts now when nothing is left.
    /// </summary>
    private static long Extend(long until, int ms)
    {
        return Math.Max(until, TimeUtils.Now) + ms;
    }

    public void RenewalBalance(Hints hint, int delta)
    {
        Get(hint).Balance += delta;
    }

    public int GetBalance(Hints hint)
    {
        return Get(hint).Balance;
    }

    public void RenewalTime(Hints hint, int ms)
    {
        var item = Get(hint);
        item.ActiveUntil = Extend(item.ActiveUntil, ms);
    }

    public bool IsActive(Hints hint)
    {
        return TimeUtils.Now < Get(hint).ActiveUntil;
    }

    public void RenewalCooldown(Hints hint, int ms)
    {
        var item = Get(hint);
        item.CooldownUntil = Extend(item.CooldownUntil, ms);
    }

    public bool IsInCooldown(Hints hint)
    {
        return TimeUtils.Now < Get(hint).CooldownUntil;
    }

    /// <summary>
    /// When the cooldown ends (UTC), or null when there is none.
    /// </summary>
    public DateTime? GetCooldownAsDateTime(Hints hint)
    {
        if (!IsInCooldown(hint)) return null;
        return TimeUtils.Jan1St1970.AddMilliseconds(Get(hint).CooldownUntil);
    }
}
