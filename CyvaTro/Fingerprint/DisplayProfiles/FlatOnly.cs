/*
 * Describes a flat-only display profile with one slap capture profile and four plain positions:
 * the right four-finger slap and thumb, then the left pair.
 */
using System.Collections.Generic;
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.DisplayProfiles
{
  internal class FlatOnly : IDisplayProfile
  {
    public bool IsTwoFinger => false;
    public IEnumerable<CaptureProfile> CaptureProfiles => new[]
    {
      CaptureProfile.Type14Slaps
    };

    public FingerPosition[] FingerPositions => new[]
    {
      FingerPosition.PlainRightFour,
      FingerPosition.PlainRightThumb, FingerPosition.PlainLeftFour, FingerPosition.PlainLeftThumb
    };
  }
}
