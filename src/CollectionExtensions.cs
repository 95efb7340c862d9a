using System.Collections.Generic;
using System.Linq;

public static class CollectionExtensions
{
    /// <summary>
    /// One item chosen at random; an empty sequence throws.
    /// </summary>
    public static T PickRandom<T>(this IEnumerable<T> source)
    {
        var list = source.ToList();
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// The value of key, or defaultValue when the key is absent.
    /// </summary>
    public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
    {
        TValue value;
        return dictionary.TryGetValue(key, out value) ? value : defaultValue;
    }
}
