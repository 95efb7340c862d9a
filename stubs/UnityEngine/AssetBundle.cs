// Stand-in for UnityEngine.AssetBundle: no art here, so a bundle holds nothing; the game only
// loads and unloads it.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return new AssetBundle();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
