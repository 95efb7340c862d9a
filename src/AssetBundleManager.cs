using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Downloads bundle tasks one at a time, first come first served, through the cache, and tells
/// each step: Wait when queued, Start, Progress every frame, End.
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
    public static AssetBundleManager Main { get; private set; }

    public event BundleWaitDownloadNotification OnWaitDownload;
    public event BundleStartDownloadNotification OnStartDownload;
    public event BundleProgressChangedNotification OnProgressChanged;
    public event BundleEndDownloadNotification OnEndDownload;

    private readonly Queue<BundleTask> _tasks = new Queue<BundleTask>();
    private BundleTask _current;
    private bool _downloading;

    public static void Init()
    {
        if (Main != null) return;
        var holder = new GameObject {name = "Asset Bundle Manager"};
        DontDestroyOnLoad(holder);
        Main = holder.AddComponent<AssetBundleManager>();
    }

    /// <summary>
    /// A task whose bundle is already queued or downloading is dropped.
    /// </summary>
    public void AddTask(BundleTask task)
    {
        if (IsCurrentTask(task) || _tasks.Any(t => t.Url == task.Url)) return;
        task.Reset();
        _tasks.Enqueue(task);
        if (OnWaitDownload != null) OnWaitDownload(task);
        if (!_downloading) StartCoroutine(Download());
    }

    public bool IsCurrentTask(BundleTask task)
    {
        return _current != null && _current.Url == task.Url;
    }

    private IEnumerator Download()
    {
        _downloading = true;
        while (_tasks.Count > 0)
        {
            _current = _tasks.Dequeue();
            if (OnStartDownload != null) OnStartDownload(_current);
            var www = WWW.LoadFromCacheOrDownload(_current.Url, (int) _current.Version);
            // At least one frame passes, as with a real download.
            do
            {
                _current.Progress = www.progress;
                if (OnProgressChanged != null) OnProgressChanged(_current);
                yield return null;
            } while (!www.isDone);
            var task = _current;
            _current = null;
            task.AssetBundle = string.IsNullOrEmpty(www.error) ? www.assetBundle : null;
            task.HasError = task.AssetBundle == null;
            task.Progress = 1;
            task.IsDone = true;
            if (OnEndDownload != null) OnEndDownload(task);
        }
        _downloading = false;
    }
}
