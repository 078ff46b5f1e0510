/*
 * Names the easing curves that can be chosen. There are twenty-eight members: Linear, then
 * quadratic, cubic, quartic, quintic, sinusoidal, circular, elastic, back and bounce curves, each
 * in In, Out and InOut forms.
 */
using System;
using UnityEngine;
using Random = System.Random;

public enum EasingFunc : int
{
    Linear,
    QuadraticIn,
    QuadraticOut,
    QuadraticInOut,
    CubicIn,
    CubicOut,
    CubicInOut,
    QuarticIn,
    QuarticOut,
    QuarticInOut,
    QuinticIn,
    QuinticOut,
    QuinticInOut,
    SinusoidalIn,
    SinusoidalOut,
    SinusoidalInOut,
    CircularIn,
    CircularOut,
    CircularInOut,
    ElasticIn,
    ElasticOut,
    ElasticInOut,
    BackIn,
    BackOut,
    BackInOut,
    BounceIn,
    BounceOut,
    BounceInOut,
}
