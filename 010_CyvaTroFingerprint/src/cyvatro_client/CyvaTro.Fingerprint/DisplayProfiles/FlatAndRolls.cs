using System.Collections.Generic;
using CyvaTro.Efts.Enums;


namespace CyvaTro.Fingerprint.DisplayProfiles
{
  internal class FlatAndRolls : IDisplayProfile
  {
    public IEnumerable<CaptureProfile> CaptureProfiles => new[]
    {
      CaptureProfile.Flat10,
      CaptureProfile.Rolled10
    };

    public FingerPosition[] FingerPositions => new[]
    {
      FingerPosition.RighttSlapPrints,
      FingerPosition.RightPlainThumb,
      FingerPosition.RightThumb,
      FingerPosition.RightIndex,
      FingerPosition.RighTMiddle,
      FingerPosition.RighTRing,
      FingerPosition.RighTLittle,
      FingerPosition.LeftSlapPrints,
      FingerPosition.LeftPlainThumb,
      FingerPosition.LeftThumb,
      FingerPosition.LeftIndex,
      FingerPosition.LeftMiddle,
      FingerPosition.LeftRing,
      FingerPosition.LeftLittle
    };
  }
}
