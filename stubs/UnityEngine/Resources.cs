// Stand-in for UnityEngine.Resources and the assets it gives: blank placeholder prefabs (with the children and
// components Resources/Prefabs.json names) and art named after the path's last part;
// TextAsset reads Resources/<path>.json|.txt|.bytes under the program's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(TextAsset)) ?? Load(path, typeof(GameObject)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>The same asset for the same path and type, as Unity gives.</summary>
        public static Object Load(string path, Type type)
        {
            var key = type.FullName + ":" + path;
            if (loaded.TryGetValue(key, out var asset) && asset != null) return asset;
            var name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(TextAsset))
            {
                var bytes = TextAsset.Read(path);
                asset = bytes == null ? null : new TextAsset { name = name, bytes = bytes };
            }
            else if (type == typeof(GameObject)) asset = Blank(path, name);
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
            }
            return loaded[key] = asset;
        }

        static Dictionary<string, Dictionary<string, string[]>> prefabs;

        /// <summary>What Resources/Prefabs.json says a prefab (by its path) or a wired field ("Type.Field") holds: the names of its
        /// children, "" for the object itself, each with the components it carries; for a list field, its entries.</summary>
        internal static Dictionary<string, string[]> Parts(string key)
        {
            if (prefabs == null)
            {
                var list = Load<TextAsset>("Prefabs");
                prefabs = list == null ? new Dictionary<string, Dictionary<string, string[]>>()
                    : JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string[]>>>(list.text);
            }
            return prefabs.TryGetValue(key, out var parts) ? parts : null;
        }

        /// <summary>Adds the parts to the object: each a child so named (or the object itself) carrying its components.</summary>
        internal static IEnumerable<GameObject> AddParts(GameObject go, Dictionary<string, string[]> parts)
        {
            var added = new List<GameObject>();
            foreach (var part in parts)
            {
                var target = go;
                if (part.Key != "")
                {
                    target = new GameObject(part.Key, go.isAsset);
                    target.transform.SetParent(go.transform, false);
                }
                foreach (var type in part.Value) target.AddComponent(PlayerLoop.FindType(type));
                added.Add(target);
            }
            return added;
        }

        static GameObject Blank(string path, string name)
        {
            var prefab = new GameObject(name, true);
            var parts = Parts(path);
            if (parts != null) AddParts(prefab, parts);
            return prefab;
        }

        /// <summary>Nothing is stored on disk for art, so a folder holds no sprites.</summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { loaded = Load<T>(path), isDone = true };
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }

        public string text { get { return new StreamReader(new MemoryStream(bytes), Encoding.UTF8).ReadToEnd(); } }

        internal static byte[] Read(string path)
        {
            foreach (var ext in new[] { ".json", ".txt", ".bytes" })
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return File.ReadAllBytes(file);
            }
            return null;
        }
    }

    /// <summary>Blank placeholder art.</summary>
    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    public class Font : Object { }
}
