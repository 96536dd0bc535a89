/*
 * Math.Round rounds midpoints to even by default, so 2.5 with 0 decimals gives 2.
 */
using System;

namespace CyvaTro.Integration.Common.Extensions;

public static class DoubleExtensions
{
    public static double Round(this double input, int decimals) => Math.Round(input, decimals);
}
