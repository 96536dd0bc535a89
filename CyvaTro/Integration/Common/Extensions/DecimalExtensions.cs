/*
 * Absolute value and one-way negation for decimals. Negate leaves zero and negatives as they are
 * and flips positives, so 5 becomes -5, -3 stays -3, and null stays null.
 */
using System;

namespace CyvaTro.Integration.Common.Extensions;

public static class DecimalExtensions
{
    public static decimal Abs(this decimal input) => Math.Abs(input);

    public static decimal? Abs(this decimal? input) => input is null ? null : Math.Abs(input.Value);

    public static decimal? Negate(this decimal? input)
    {
        const int multiplier = -1;
        return input is null or <= 0 ? input : input * multiplier;
    }

    public static decimal Negate(this decimal input) => input switch
    {
        <= 0 => input,
        _ => input * -1
    };
}
