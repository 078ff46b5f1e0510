/*
 * Turns an EasingFunc choice into a float-to-float curve. Most out and in-out variants are built
 * from the in-curve by Out and InOut, so each shape is written once. Bounce is written as an
 * out-curve, so its in variant is Out(BounceOut), and its in-out variant wraps that in-curve.
 */
using System;

/// <summary>
/// Easing curves over normalized time: 0 maps to 0 and 1 maps to 1.
/// </summary>
public static class Easing
{
    private const float PI = (float)Math.PI;
    private const float BackOvershoot = 1.70158f;

    public static Func<float, float> GetEasingFunc(EasingFunc func)
    {
        switch (func)
        {
            case EasingFunc.Linear: return t => t;
            case EasingFunc.QuadraticIn: return t => t * t;
            // Equals Out of t * t, since 1 - (1 - t)^2 = t * (2 - t); at t = 0.5 both give 0.75.
            case EasingFunc.QuadraticOut: return t => t * (2f - t);
            case EasingFunc.QuadraticInOut: return InOut(t => t * t);
            case EasingFunc.CubicIn: return t => t * t * t;
            case EasingFunc.CubicOut: return Out(t => t * t * t);
            case EasingFunc.CubicInOut: return InOut(t => t * t * t);
            case EasingFunc.QuarticIn: return t => t * t * t * t;
            case EasingFunc.QuarticOut: return Out(t => t * t * t * t);
            case EasingFunc.QuarticInOut: return InOut(t => t * t * t * t);
            case EasingFunc.QuinticIn: return t => t * t * t * t * t;
            case EasingFunc.QuinticOut: return Out(t => t * t * t * t * t);
            case EasingFunc.QuinticInOut: return InOut(t => t * t * t * t * t);
            case EasingFunc.SinusoidalIn: return SineIn;
            case EasingFunc.SinusoidalOut: return Out(SineIn);
            case EasingFunc.SinusoidalInOut: return t => 0.5f * (1f - (float)Math.Cos(PI * t));
            case EasingFunc.CircularIn: return CircIn;
            case EasingFunc.CircularOut: return Out(CircIn);
            case EasingFunc.CircularInOut: return InOut(CircIn);
            case EasingFunc.ElasticIn: return ElasticIn;
            case EasingFunc.ElasticOut: return Out(ElasticIn);
            case EasingFunc.ElasticInOut: return InOut(ElasticIn);
            case EasingFunc.BackIn: return BackIn;
            case EasingFunc.BackOut: return Out(BackIn);
            case EasingFunc.BackInOut: return InOut(BackIn);
            case EasingFunc.BounceIn: return Out(BounceOut);
            case EasingFunc.BounceOut: return BounceOut;
            case EasingFunc.BounceInOut: return InOut(Out(BounceOut));
            default: throw new NotImplementedException(func.ToString());
        }
    }

    /// <summary>
    /// The mirrored curve: out(t) = 1 - in(1 - t).
    /// </summary>
    private static Func<float, float> Out(Func<float, float> easeIn) => t => 1f - easeIn(1f - t);

    /// <summary>
    /// The in-curve on the first half, its mirror on the second.
    /// </summary>
    private static Func<float, float> InOut(Func<float, float> easeIn) =>
        t => t < 0.5f ? easeIn(2f * t) / 2f : 1f - easeIn(2f - 2f * t) / 2f;

    private static float SineIn(float t) => 1f - (float)Math.Cos(t * PI / 2f);

    /// <summary>
    /// The Max keeps a t slightly above 1 from giving the square root a negative argument, which
    /// would return NaN.
    /// </summary>
    private static float CircIn(float t) => 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));

    private static float ElasticIn(float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        // The 1.075 phase puts the sine at -1 when t is 1, because (1 - 1.075) * 2π / 0.3 = -π/2,
        // so the negated product is 1. The 2^(10(t - 1)) factor shrinks the wobble toward t = 0.
        return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075f) * 2f * PI / 0.3f));
    }

    /// <summary>
    /// The curve dips below zero before rising: at t = 0.5 it gives 0.25 * (1.35079 - 1.70158) ≈
    /// -0.088, and at t = 1 it gives exactly 1.
    /// </summary>
    private static float BackIn(float t) => t * t * ((BackOvershoot + 1f) * t - BackOvershoot);

    private static float BounceOut(float t)
    {
        // The curve is made of four parabola arcs. 7.5625 is 2.75 squared, so the first arc
        // reaches 1 at t = 1/2.75. Each later arc is recentred and bottoms out closer to 1 (0.75,
        // 0.9375, 0.984375). At t = 1 the last arc gives 7.5625 * (0.125/2.75)^2 + 0.984375 = 1.
        if (t < 1f / 2.75f)
            return 7.5625f * t * t;
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
