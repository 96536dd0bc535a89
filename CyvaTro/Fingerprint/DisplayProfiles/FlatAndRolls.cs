/*
 * Describes a display profile with three capture profiles and fourteen finger positions: the plain
 * four-finger slap and plain thumb, then each rolled finger, first for the right hand and then for
 * the left.
 */
using System.Collections.Generic;
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.DisplayProfiles
{
  internal class FlatAndRolls : IDisplayProfile
  {
    public IEnumerable<CaptureProfile> CaptureProfiles => new[]
    {
      CaptureProfile.Type04,
      CaptureProfile.Type07,
      CaptureProfile.Type14
    };

    /// <summary>
    /// A new array is built on every read, so a caller that edits the result does not change what
    /// later reads return.
    /// </summary>
    public FingerPosition[] FingerPositions => new[]
    {
      FingerPosition.PlainRightFour,
      FingerPosition.PlainRightThumb,
      FingerPosition.RightThumb,
      FingerPosition.RightIndex,
      FingerPosition.RightMiddle,
      FingerPosition.RightRing,
      FingerPosition.RightLittle,
      FingerPosition.PlainLeftFour,
      FingerPosition.PlainLeftThumb,
      FingerPosition.LeftThumb,
      FingerPosition.LeftIndex,
      FingerPosition.LeftMiddle,
      FingerPosition.LeftRing,
      FingerPosition.LeftLittle
    };
  }
}
