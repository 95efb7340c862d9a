using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs coroutines that outlive the screens that start them, and actions handed over from other
/// threads, on the main thread.
/// </summary>
public class Jobs : MonoBehaviour
{
    public static Jobs Main { get; private set; }

    private readonly Queue<Action> _mainThreadActions = new Queue<Action>();

    public static void Init()
    {
        if (Main != null) return;
        var holder = new GameObject {name = "Jobs"};
        DontDestroyOnLoad(holder);
        Main = holder.AddComponent<Jobs>();
    }

    /// <summary>
    /// One routine after another in one coroutine; the first step of the first runs at once.
    /// </summary>
    public Coroutine StartCoroutineSequence(params IEnumerator[] routines)
    {
        return StartCoroutine(Sequence(routines));
    }

    private static IEnumerator Sequence(IEnumerator[] routines)
    {
        foreach (var routine in routines)
        {
            while (routine.MoveNext()) yield return routine.Current;
        }
    }

    /// <summary>
    /// Safe from any thread; the action runs in the next Update.
    /// </summary>
    public void RunOnMainThread(Action action)
    {
        lock (_mainThreadActions) _mainThreadActions.Enqueue(action);
    }

    private void Update()
    {
        while (true)
        {
            Action action;
            lock (_mainThreadActions)
            {
                if (_mainThreadActions.Count == 0) return;
                action = _mainThreadActions.Dequeue();
            }
            action();
        }
    }
}
