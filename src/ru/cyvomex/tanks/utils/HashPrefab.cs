using System;
using System.Collections.Generic;
using UnityEngine;

namespace ru.cyvomex.tanks.utils
{
  /// <summary>
  /// Caches up to eight objects from Resources.Load by path and evicts the least recently used one
  /// when a load pushes the count over the limit. Each get call bumps a counter and stamps the
  /// entry it touches, and eviction removes the entry with the smallest stamp.
  /// </summary>
  public class HashPrefab
  {

    readonly int limit;
    Dictionary<string, HashItem> hash;

    struct HashItem
    {
      public HashItem(int stamp, UnityEngine.Object value)
      {
        this.stamp = stamp;
        this.value = value;
      }

      public int stamp;
      public UnityEngine.Object value;
    }


    /// <summary>
    /// Starting at int.MinValue leaves the whole int range for stamps.
    /// </summary>
    int laststamp = int.MinValue;

    private HashPrefab()
    {
      hash = new Dictionary<string, HashItem>();
      limit = 8;
    }

    public UnityEngine.Object get(string path)
    {
      laststamp++;
      if (hash.ContainsKey(path))
      {
        HashItem hasItem = hash[path];
        hasItem.stamp = laststamp;
        hash[path] = hasItem;
        return hasItem.value;
      }
      else
      {
        UnityEngine.Object value = Resources.Load(path);
        // A null result from Resources.Load is cached too, so a missing path is not loaded again
        // while its entry stays in the cache.
        hash[path] = new HashItem(laststamp, value);
        while(hash.Count > limit)
        {
          string key = null;
          int oldest = 0;
          foreach(KeyValuePair<string, HashItem> entry in hash)
          {
            HashItem item = entry.Value;
            if(key == null || oldest > item.stamp)
            {
              key = entry.Key;
              oldest = item.stamp;
            }
          }

          hash.Remove(key);
        }
        return value;
      }
    }

    public static readonly HashPrefab Instance = new HashPrefab();

    public GameObject LoadGameObject(string path)
    {
      return get(path) as GameObject;
    }

  }
}
