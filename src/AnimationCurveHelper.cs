/*
 * Builds Unity animation curves whose keys sit at fixed fractions of the given duration and at
 * fixed multiples of the end value. The first curve bounces around endValue with shrinking swings.
 * The second rises above endValue, holds there, dips well below it and then lands on it.
 */
using UnityEngine;

public static class AnimationCurveHelper
{
    /// <summary>
    /// Плавный bounce
    /// </summary>
    public static AnimationCurve CreateBounceCurve(float startValue, float endValue, float time)
    {
        AnimationCurve curve = new AnimationCurve();

        curve.AddKey(new Keyframe(0, startValue));
        // Example with endValue 100 and time 1: the keys after the start are 123 at 0.375, 87 at
        // 0.55, 105 at 0.7, 94.5 at 0.825, 101 at 0.95 and finally 100 at 1.
        curve.AddKey(new Keyframe(time * 0.375f, endValue * 1.23f));
        curve.AddKey(new Keyframe(time * 0.55f, endValue * 0.87f));
        curve.AddKey(new Keyframe(time * 0.7f, endValue * 1.05f));
        curve.AddKey(new Keyframe(time * 0.825f, endValue * 0.945f));
        curve.AddKey(new Keyframe(time * 0.95f, endValue * 1.01f));
        curve.AddKey(new Keyframe(time, endValue));

        return curve;
    }

    /// <summary>
    /// Кривая задержки
    /// </summary>
    public static AnimationCurve CreateOutDelayedCurve(float startValue, float endValue, float time)
    {
        AnimationCurve curve = new AnimationCurve();

        curve.AddKey(new Keyframe(0, startValue));
        curve.AddKey(new Keyframe(time * 0.125f, endValue * 1.07f));
        curve.AddKey(new Keyframe(time * 0.225f, endValue * 1.07f));
        curve.AddKey(new Keyframe(time * 0.3f, endValue * 1.06f));
        curve.AddKey(new Keyframe(time * 0.46f, endValue * 0.55f));
        curve.AddKey(new Keyframe(time, endValue));

        return curve;
    }
}
