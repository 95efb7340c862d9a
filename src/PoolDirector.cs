/*
 * Hands out pooled objects by C# type: PoolIds maps each supported cell type to the pool index
 * passed to PoolManager.Get. Instantiate returns the pooled object's Transform and Load returns
 * its component of type T, and types missing from the map yield null. Destroy returns an object to
 * its pool through its PoolObject component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityNightPool;

public class PoolDirector {
  public static PoolDirector Main = new PoolDirector();

  public void Init() {
    
  }

  public Transform Instantiate<T>() {
    var type  = typeof(T);
    var index = 0;

    if (PoolIds.TryGetValue(type, out index)) {
      return PoolManager.Get(index).transform;
    } else {
      return null;
    }
  }

  public T Load<T>() where T : MonoBehaviour {
    var type  = typeof(T);
    var index = 0;

    if (PoolIds.TryGetValue(type, out index)) {
      return PoolManager.Get(index).GetComponent<T>();
    } else {
      return default(T);
    }
  }

  public void Destroy(Transform transform) {
    PoolObject poolObject = transform.GetComponent<PoolObject>();

    // Objects without a PoolObject are left as they are.
    if (poolObject != null) {
      poolObject.Return();
    }
  }

  //////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

  private static readonly Dictionary<Type, int> PoolIds = new Dictionary<Type, int> {
    { typeof(ElementCell),      (int)PoolItemType.Element     },
    { typeof(GroupCell),        (int)PoolItemType.Group       },
    { typeof(EmptyElementCell), (int)PoolItemType.EmptyButton },
    { typeof(NotifyCell),       (int)PoolItemType.Notify      }
  };
}
