using System.Collections.Generic;
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.DisplayProfiles
{
  internal class FlatOnly : IDisplayProfile
  {
    public bool IsTwoFinger => false;
    public IEnumerable<CaptureProfile> CaptureProfiles => new[]
    {
      CaptureProfile.Flat4
    };

    public FingerPosition[] FingerPositions => new[]
    {
      FingerPosition.RighttSlapPrints,
      FingerPosition.RightPlainThumb, FingerPosition.LeftSlapPrints, FingerPosition.LeftPlainThumb
    };
  }
}
