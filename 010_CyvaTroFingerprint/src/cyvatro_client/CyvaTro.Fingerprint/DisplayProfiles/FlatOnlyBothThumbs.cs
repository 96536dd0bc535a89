using System.Collections.Generic;
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.DisplayProfiles
{
  internal class FlatOnlyBothThumbs : IDisplayProfile
  {
    public bool IsTwoFinger => false;
    public IEnumerable<CaptureProfile> CaptureProfiles => new[]
    {
      CaptureProfile.Flat2
    };

    public FingerPosition[] FingerPositions => new[]
    {
      FingerPosition.RighttSlapPrints,
      FingerPosition.LeftSlapPrints, FingerPosition.BothThumbs
    };
  }
}
