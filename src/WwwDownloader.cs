/*
 * Runs URL downloads one at a time from a shared queue. AddTask enqueues a request, and the
 * Checker coroutine sends the request at the head of the queue, stores the WWW result and calls
 * its callback before moving on. Init creates a persistent holder object whose Ticker is handed
 * Checker. Yielding on the downloader waits until the queue is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WwwDownloader : CustomYieldInstruction
{
    private bool _checker;
    private readonly Queue<DownloadRequest> _tasks = new Queue<DownloadRequest>();

    public class DownloadRequest
    {
        public string Url;
        public WWW DownloadResult;
        public object[] CustomData;
        public Action<DownloadRequest> OnFinished;
    }

    internal WwwDownloader()
    {
    }

    public WwwDownloader AddTask(DownloadRequest task)
    {
        _tasks.Enqueue(task);
        return this;
    }

    public IEnumerator Checker()
    {
        _checker = true;
        while (_checker)
        {
            while (_tasks.Count == 0)
            {
                yield return null;
            }

            // Peeking instead of dequeuing keeps the in-flight request counted, so keepWaiting
            // stays true until that request finishes.
            DownloadRequest currentTask = _tasks.Peek();
            yield return Send(currentTask);
            _tasks.Dequeue();
        }
    }

    private static IEnumerator Send(DownloadRequest request)
    {
        var www = new WWW(Uri.EscapeUriString(request.Url));
        yield return www;
        request.DownloadResult = www;
        if (request.OnFinished != null) request.OnFinished(request);
    }

    public override bool keepWaiting
    {
        get { return _tasks.Count != 0; }
    }

    public static WwwDownloader Main = new WwwDownloader();

    public static WwwDownloader Init()
    {
        // An existing object with the holder's name stops Init from starting a second Checker
        // loop.
        if (GameObject.Find("WWW Downloader")) return Main;
        var holder = new GameObject {name = "WWW Downloader"};
        UnityEngine.Object.DontDestroyOnLoad(holder);
        var ticker = holder.AddComponent<Ticker>();
        ticker.Tick(Main.Checker());
        return Main;
    }
}
