// Stand-in for UnityEngine.WWW: "file://" and "http(s)://" URLs are read for real; a URL with no
// scheme is a file path under the program's folder. LoadFromCacheOrDownload reads a bundle once
// and remembers it in Caching; a cached version is not read again.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly Task<byte[]> _load;
        private AssetBundle _assetBundle;

        public WWW(string url)
        {
            _load = Load(url);
        }

        private WWW(Task<byte[]> load)
        {
            _load = load;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            if (Caching.IsVersionCached(url, version)) return new WWW(Task.FromResult(new byte[0]));
            var www = new WWW(url);
            www._load.ContinueWith(t => Caching.Remember(url, version), TaskContinuationOptions.OnlyOnRanToCompletion | TaskContinuationOptions.ExecuteSynchronously);
            return www;
        }

        private static Task<byte[]> Load(string url)
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://")) return Http.GetByteArrayAsync(url);
                var path = url.StartsWith("file://") ? new Uri(url).LocalPath : Path.Combine(AppContext.BaseDirectory, url);
                return Task.FromResult(File.ReadAllBytes(path));
            }
            catch (Exception e)
            {
                var failed = new TaskCompletionSource<byte[]>();
                failed.SetException(e);
                return failed.Task;
            }
        }

        public bool isDone
        {
            get { return _load.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public float progress
        {
            get { return isDone ? 1 : 0; }
        }

        /// <summary>
        /// Null while loading and after success; the reason after a failure.
        /// </summary>
        public string error
        {
            get { return _load.IsFaulted ? _load.Exception.GetBaseException().Message : _load.IsCanceled ? "canceled" : null; }
        }

        public byte[] bytes
        {
            get { return isDone && error == null ? _load.Result : new byte[0]; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (_assetBundle == null && isDone && error == null) _assetBundle = AssetBundle.LoadFromMemory(bytes);
                return _assetBundle;
            }
        }
    }
}
