// Stand-in for UnityEngine.GameObject: components, activity, tags, Find, and the copy that Instantiate makes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>Every live object of the one scene, in creation order; prefabs and other assets are not in it.</summary>
        internal static readonly List<GameObject> Scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        /// <summary>A blank prefab from Resources: it receives no messages and Find does not see it.</summary>
        internal bool isAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var type in components) AddComponent(type);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            activeSelf = true;
            tag = "Untagged";
            Attach(new RectTransform());
            if (!asset) Scene.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public string tag { get; set; }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            PlayerLoop.ActivityChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>[RequireComponent] types are added first; then the new component's fields are wired and it gets Awake and OnEnable.</summary>
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Wiring.Wire(c);
            PlayerLoop.Added(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        /// <summary>The component on the object or its nearest parent that has one.</summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent(typeof(T)) is Component c) return (T)(object)c;
            return default(T);
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }

        /// <summary>Calls the named message on each script of the object that has it (the game sends none that needs a receiver).</summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToArray()) Messages.Send(c, methodName);
        }

        /// <summary>An active object found by name, or by a path of names ("a/b"; "/a/b" starts at a root).</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            foreach (var go in Scene.ToArray())
                if (go.activeInHierarchy && Transform.PathMatches(go.transform, parts)) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Scene.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        }

        /// <summary>The copy Instantiate makes: the object with its children and components; fields pointing inside the copy are remapped.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) Wiring.CopyFields(c, (Component)pair.Value, map);
            foreach (var c in map.Values.OfType<Component>().ToArray())
            {
                if (c is Transform) continue;
                Wiring.Wire(c);
                PlayerLoop.Added(c);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.CopyFrom(original.transform);
            foreach (var c in original.components.Skip(1))
            {
                if (c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }
    }

    public enum SendMessageOptions { DontRequireReceiver }
}
