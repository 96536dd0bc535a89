/*
 * Computes the population standard deviation, dividing by n rather than n−1. For example, {2, 4}
 * has mean 3, squared deviations 1 and 1, and √(2/2) = 1.
 */
namespace CyvaTro.Photograph.Extensions
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public static class MathExtensions
  {
    public static double StandardDeviation( this IEnumerable<int> source )
    {
      if( source == null )
        throw new ArgumentNullException( nameof( source ) );

      var sourceList = source.ToList();
      // Average throws InvalidOperationException on an empty sequence.
      var average = sourceList.Average();
      var means = sourceList.Select( x => Math.Pow( average - x, 2 ) ).ToList();
      return Math.Sqrt( means.Sum() / means.Count );
    }
  }
}
