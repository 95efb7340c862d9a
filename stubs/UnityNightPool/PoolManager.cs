// Stand-in for UnityNightPool: each pool hands out copies of its prefab and takes them back for
// reuse. The pools are listed in Resources/PoolConfig.json, e.g.
// [{"Id": 3, "Prefab": "Prefabs/Components/NotifyCell/NotifyCell"}]; the blank prefab carries the
// components Resources/Prefabs.json names for its path.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityNightPool
{
    public class PoolObject : MonoBehaviour
    {
        internal int PoolId;

        /// <summary>
        /// Hands the object back to its pool, which hides it until the next Get.
        /// </summary>
        public void Return()
        {
            PoolManager.Return(this);
        }
    }

    public static class PoolManager
    {
        private class Pool
        {
            public int Id;
            public string Prefab;
        }

        private static Dictionary<int, Pool> _pools;
        private static readonly Dictionary<int, Stack<PoolObject>> Free = new Dictionary<int, Stack<PoolObject>>();
        private static GameObject _parent;

        /// <summary>
        /// A free object of the pool, shown again, or a new copy of its prefab.
        /// </summary>
        public static PoolObject Get(int id)
        {
            Stack<PoolObject> free;
            if (Free.TryGetValue(id, out free))
            {
                while (free.Count > 0)
                {
                    var reused = free.Pop();
                    if (reused != null)
                    {
                        reused.gameObject.SetActive(true);
                        return reused;
                    }
                }
            }

            var pool = Pools()[id];
            var instance = Object.Instantiate(Resources.Load<GameObject>(pool.Prefab), Parent().transform, false);
            instance.name = pool.Prefab.Split('/').Last();
            var poolObject = instance.GetComponent<PoolObject>() ?? instance.AddComponent<PoolObject>();
            poolObject.PoolId = id;
            return poolObject;
        }

        internal static void Return(PoolObject poolObject)
        {
            poolObject.gameObject.SetActive(false);
            poolObject.transform.SetParent(Parent().transform, false);
            Stack<PoolObject> free;
            if (!Free.TryGetValue(poolObject.PoolId, out free))
            {
                Free[poolObject.PoolId] = free = new Stack<PoolObject>();
            }
            free.Push(poolObject);
        }

        private static Dictionary<int, Pool> Pools()
        {
            return _pools ?? (_pools = JsonConvert.DeserializeObject<Pool[]>(Resources.Load<TextAsset>("PoolConfig").text).ToDictionary(p => p.Id));
        }

        private static GameObject Parent()
        {
            if (_parent == null)
            {
                _parent = new GameObject("[Pool]");
                Object.DontDestroyOnLoad(_parent);
                Free.Clear();
            }
            return _parent;
        }
    }
}
