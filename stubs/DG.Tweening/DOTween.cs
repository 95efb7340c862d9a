// Stand-in for DOTween (DG.Tweening): tweens move their values over the stand-in's simulated time.
// A hidden "[DOTween]" object, made with the first tween, advances every playing tween by
// Time.deltaTime in its Update, so tweens move only while the player loop runs frames.
// Paths go straight from waypoint to waypoint.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Linear is the stand-in's default.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutSine
    }

    public enum PathType
    {
        CatmullRom
    }

    public enum PathMode
    {
        TopDown2D
    }

    public static class DOTween
    {
        private static readonly List<Tween> Playing = new List<Tween>();
        private static GameObject _runner;

        public static void Init()
        {
            Runner();
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(duration, () =>
            {
                var from = getter();
                return t => setter(from + (endValue - from) * t);
            });
        }

        /// <summary>
        /// A tween of the given length; start is called when it starts and gives the step that
        /// sets the value for an eased fraction from 0 to 1.
        /// </summary>
        internal static Tweener Play(float duration, Func<Action<float>> start)
        {
            return Play(new Tweener(duration, start));
        }

        internal static void Stop(Tween tween)
        {
            Playing.Remove(tween);
        }

        private static T Play<T>(T tween) where T : Tween
        {
            Runner();
            Playing.Add(tween);
            return tween;
        }

        private static void Runner()
        {
            if (_runner != null)
            {
                return;
            }
            Playing.Clear();
            _runner = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(_runner);
            _runner.AddComponent<DOTweenComponent>();
        }

        internal static void Update(float deltaTime)
        {
            foreach (var tween in Playing.ToArray())
            {
                try
                {
                    tween.Goto(tween.Elapsed + deltaTime);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: a tween whose target is gone is dropped.
                    Debug.LogWarning("DOTween: tween dropped: " + e.Message);
                    Playing.Remove(tween);
                }
                if (tween.IsComplete)
                {
                    Playing.Remove(tween);
                }
            }
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public abstract class Tween
    {
        private bool _started;
        private TweenCallback _onComplete;

        internal float Delay;
        internal float Duration;
        internal float Elapsed;
        internal Ease Ease;

        internal bool IsComplete { get; private set; }

        public Tween SetEase(Ease ease)
        {
            Ease = ease;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            Delay = delay;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        /// <summary>
        /// A yield instruction that waits until the tween has completed.
        /// </summary>
        public CustomYieldInstruction WaitForCompletion()
        {
            return new WaitForTween(this);
        }

        /// <summary>
        /// Moves the tween to the time since it was played, its delay included.
        /// </summary>
        internal void Goto(float time)
        {
            Elapsed = time;
            if (IsComplete || time < Delay)
            {
                return;
            }
            if (!_started)
            {
                _started = true;
                Start();
            }
            var local = time - Delay;
            Apply(local);
            if (local >= Duration)
            {
                IsComplete = true;
                if (_onComplete != null)
                {
                    _onComplete();
                }
            }
        }

        protected virtual void Start()
        {
        }

        protected abstract void Apply(float time);

        private class WaitForTween : CustomYieldInstruction
        {
            private readonly Tween _tween;

            public WaitForTween(Tween tween)
            {
                _tween = tween;
            }

            public override bool keepWaiting
            {
                get { return !_tween.IsComplete; }
            }
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly Func<Action<float>> _start;
        private Action<float> _step;

        internal Tweener(float duration, Func<Action<float>> start)
        {
            Duration = duration;
            _start = start;
        }

        protected override void Start()
        {
            _step = _start();
        }

        protected override void Apply(float time)
        {
            var t = Duration <= 0 ? 1f : Mathf.Clamp01(time / Duration);
            _step(Ease == Ease.OutSine ? Mathf.Sin(t * Mathf.PI / 2) : t);
        }
    }

    /// <summary>
    /// Plays the tweens inserted into it, each from its own position on the sequence's time line.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _items = new List<KeyValuePair<float, Tween>>();

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Stop(t);
            _items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            Duration = Math.Max(Duration, atPosition + t.Delay + t.Duration);
            return this;
        }

        protected override void Apply(float time)
        {
            foreach (var item in _items)
            {
                item.Value.Goto(time - item.Key);
            }
        }
    }
}
