// Stand-in for UnityEngine.AssetBundle: no art here, so a bundle holds nothing; the game loads it,
// asks it for sprites and unloads it.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return new AssetBundle();
        }

        /// <summary>Null: the bundle holds nothing.</summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            return null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
