// Part of the Unity stand-in (not Unity API): calls the message methods (Awake, Start, Update, ...) that Unity finds by name,
// and wires a new component's empty serialized fields the way a prefab's wiring would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return cache[(type, name)] = m;
        }

        /// <summary>Calls the message if the component has it; an exception is logged, as Unity does, and the game goes on.</summary>
        internal static void Send(MonoBehaviour c, string name, object arg = null)
        {
            Call(c, name, arg, out _);
        }

        internal static bool Call(MonoBehaviour c, string name, object arg, out object result)
        {
            result = null;
            var m = Find(c.GetType(), name);
            if (m == null) return false;
            try
            {
                result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }

    static class Wiring
    {
        /// <summary>Component types whose fields are being wired (the chain); a type on it is not wired again.</summary>
        static readonly List<Type> chain = new List<Type>();

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        /// <summary>Each serialized field still null of type GameObject, Transform or a component gets a new child named after the field;
        /// one of a [Serializable] class of the game's gets an instance, as Unity's serializer makes, its fields wired under a child so named.
        /// The child, or an empty list field, gets the parts Resources/Prefabs.json names for "Type.Field".</summary>
        internal static void Wire(Component c) { Wire(c, c.transform); }

        static void Wire(object owner, Transform at)
        {
            chain.Add(owner.GetType());
            try
            {
                foreach (var f in SerializedFields(owner.GetType()))
                {
                    var type = f.FieldType;
                    var parts = Resources.Parts(owner.GetType().Name + "." + f.Name);
                    if (parts != null && f.GetValue(owner) is System.Collections.IList list && list.Count == 0 && type.IsGenericType)
                    {
                        foreach (var entry in Resources.AddParts(at.gameObject, parts)) list.Add(entry.GetComponent(type.GetGenericArguments()[0]));
                        continue;
                    }
                    if (f.IsDefined(typeof(HideInInspector), false) || f.GetValue(owner) != null || chain.Contains(type)) continue;
                    var plain = Plain(type) && type.GetConstructor(Type.EmptyTypes) != null;
                    if (type != typeof(GameObject) && !plain && !(typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)) continue;
                    var child = new GameObject(f.Name, at.gameObject.isAsset);
                    child.transform.SetParent(at, false);
                    if (plain)
                    {
                        var value = Activator.CreateInstance(type);
                        f.SetValue(owner, value);
                        Wire(value, child.transform);
                    }
                    else f.SetValue(owner, type == typeof(GameObject) ? child : (object)child.AddComponent(type));
                    if (parts != null) Resources.AddParts(child, parts);
                }
            }
            finally { chain.RemoveAt(chain.Count - 1); }
        }

        static bool Plain(Type type)
        {
            return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(type);
        }

        /// <summary>Instantiate's copy of the serialized fields, and of the stand-in's own components' values (not their events or
        /// other collections, which start anew); a reference to an object inside the copied hierarchy is remapped to its copy.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            var fields = SerializedFields(from.GetType()).Where(f => f.DeclaringType.Assembly != typeof(Object).Assembly)
                .Concat(StandInValues(from.GetType()));
            foreach (var f in fields) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static IEnumerable<FieldInfo> StandInValues(Type type)
        {
            for (var t = type; t != typeof(Component); t = t.BaseType)
                if (t.Assembly == typeof(Object).Assembly && t != typeof(MonoBehaviour))
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType))
                            yield return f;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is System.Collections.IList l && value.GetType().IsGenericType)
            {
                var copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (var item in l) copy.Add(Remap(item, map));
                return copy;
            }
            if (value != null && Plain(value.GetType()))
            {
                var copy = Activator.CreateInstance(value.GetType());
                foreach (var f in SerializedFields(value.GetType())) f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
