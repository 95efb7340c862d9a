// Stand-in for UnityEngine.Resources and the assets it gives: blank placeholder prefabs and art named after the path's last part;
// TextAsset reads Resources/<path>.json|.txt|.bytes under the program's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, TextAsset.Read(path) != null ? typeof(TextAsset) : typeof(GameObject)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>The same asset for the same path and type, as Unity gives; a component type gives the blank prefab's component.</summary>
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
            else if (type == typeof(GameObject) || type == typeof(Object)) asset = new GameObject(name, true);
            else if (typeof(Component).IsAssignableFrom(type)) asset = Load<GameObject>(path).AddComponent(type);
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
            }
            return loaded[key] = asset;
        }

        /// <summary>Nothing is stored on disk for art, so a folder holds no sprites.</summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { loaded = Load<T>(path), isDone = true };
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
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
