/*
 * Describes a flat-only profile where both thumbs are taken together: one capture profile and
 * three positions, right four, left four, then the joint thumb slap.
 */
using System.Collections.Generic;
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.DisplayProfiles
{
  internal class FlatOnlyBothThumbs : IDisplayProfile
  {
    public bool IsTwoFinger => false;
    public IEnumerable<CaptureProfile> CaptureProfiles => new[]
    {
      CaptureProfile.Type14SlapsBothThumbs
    };

    public FingerPosition[] FingerPositions => new[]
    {
      FingerPosition.PlainRightFour,
      FingerPosition.PlainLeftFour, FingerPosition.PlainBothThumbs
    };
  }
}
