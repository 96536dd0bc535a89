/*
 * Adds a generic Clamp that bounds any IComparable value to a range, checking the minimum first.
 */
using System;

namespace CyvaTro.ImageProcessing.Extensions;

public static class IComparableExtensions
{
    public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T> 
    {
        if (val.CompareTo(min) < 0) return min;
        else if(val.CompareTo(max) > 0) return max;
        else return val;
    }
}
