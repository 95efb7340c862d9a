// Stand-in for UnityEngine.Object (Unity cannot be had here): names, Destroy, Instantiate and Unity's "== null" for destroyed objects.
using System;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>True once the object is destroyed; Unity's "== null" then answers true.</summary>
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroys at the end of the current frame, or after t seconds.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null) PlayerLoop.ScheduleDestroy(obj, t);
        }

        /// <summary>There is one scene here, so every object already outlives scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var copy = Instantiate(original);
            GameObjectOf(copy).transform.SetParent(parent, worldPositionStays);
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            var t = GameObjectOf(copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var copy = GameObject.Copy(GameObjectOf(original));
            if (original is GameObject) return copy;
            return copy.GetComponent(original.GetType());
        }

        static GameObject GameObjectOf(Object o)
        {
            return o as GameObject ?? ((Component)o).gameObject;
        }
    }
}
