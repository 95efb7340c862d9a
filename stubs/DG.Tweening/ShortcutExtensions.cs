// Stand-in for DOTween's shortcuts (DG.Tweening core and its UI module): each starts a tween of
// one value of its target from the value it holds when the tween starts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(duration, () =>
            {
                var from = target.localScale;
                return t => target.localScale = from + (endValue - from) * t;
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(duration, () =>
            {
                var from = target.position;
                return t => target.position = from + (endValue - from) * t;
            });
        }

        public static Tweener DORotate(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.Play(duration, () =>
            {
                var from = target.rotation;
                return t => target.rotation = Quaternion.Lerp(from, endValue, t);
            });
        }

        /// <summary>
        /// Shakes the local rotation by up to punch degrees, vibrato times, dying down to where it
        /// started.
        /// </summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            // The elasticity argument is ignored in this stub, unlike DOTween, where it sets how
            // far each swing goes back past the start.
            return DOTween.Play(duration, () =>
            {
                var from = target.localRotation;
                return t => target.localRotation = from * Quaternion.Euler(punch * Punch(t, vibrato));
            });
        }

        /// <summary>
        /// Moves through the waypoints in order, at one speed along the whole path.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color gizmoColor)
        {
            // pathType, pathMode, resolution and gizmoColor are ignored in this stub, so a
            // CatmullRom path runs along straight segments here, whereas DOTween curves it through
            // the waypoints.
            return DOTween.Play(duration, () =>
            {
                var points = new Vector3[path.Length + 1];
                points[0] = target.position;
                path.CopyTo(points, 1);
                var length = 0f;
                for (var i = 1; i < points.Length; i++)
                {
                    length += (points[i] - points[i - 1]).magnitude;
                }
                return t =>
                {
                    var left = t * length;
                    for (var i = 1; i < points.Length; i++)
                    {
                        var part = (points[i] - points[i - 1]).magnitude;
                        if (left <= part || i == points.Length - 1)
                        {
                            target.position = points[i - 1] + (points[i] - points[i - 1]) * (part > 0 ? Mathf.Clamp01(left / part) : 1f);
                            return;
                        }
                        left -= part;
                    }
                };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Play(duration, () =>
            {
                var from = target.anchoredPosition;
                return t => target.anchoredPosition = from + (endValue - from) * t;
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.To(() => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);
        }

        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato, float elasticity)
        {
            // The elasticity argument is ignored here too, unlike in DOTween.
            return DOTween.Play(duration, () =>
            {
                var from = target.anchoredPosition;
                return t => target.anchoredPosition = from + punch * Punch(t, vibrato);
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.To(() => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, a => target.alpha = a, endValue, duration);
        }

        /// <summary>
        /// The punch's share at t: vibrato swings that die down to zero at the end.
        /// </summary>
        private static float Punch(float t, int vibrato)
        {
            return Mathf.Sin(t * Mathf.PI * (vibrato + 1)) * (1 - t);
        }
    }
}
