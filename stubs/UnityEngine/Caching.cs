// Stand-in for UnityEngine.Caching: the downloaded bundle versions are listed, one "url version"
// a line, in caching.txt under Application.persistentDataPath.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Caching
    {
        private static string ListPath
        {
            get { return Path.Combine(Application.persistentDataPath, "caching.txt"); }
        }

        public static bool IsVersionCached(string url, int version)
        {
            return File.Exists(ListPath) && File.ReadAllLines(ListPath).Contains(url + " " + version);
        }

        internal static void Remember(string url, int version)
        {
            if (IsVersionCached(url, version)) return;
            File.AppendAllText(ListPath, url + " " + version + "\n");
        }
    }
}
