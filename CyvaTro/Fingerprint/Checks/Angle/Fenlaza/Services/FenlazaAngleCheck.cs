/*
 * Exports a new MEF angle check per import, which reads the angle from FenlazaSegmentation and
 * converts it to a signed value.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Libraries.Fenlaza.Services;

namespace CyvaTro.Fingerprint.Checks.Angle.Fenlaza.Services;

[Export(typeof(IAngleCheck))]
[PartCreationPolicy(CreationPolicy.NonShared)]
[ExportMetadata("IsNullObject", false)]
public class FenlazaAngleCheck : IAngleCheck
{
    public int CheckAngle(FingerPosition fingerPosition)
    {
        var angle = FenlazaSegmentation.CheckAngle();
        // Angles below 180 are negated and the rest become 360 minus the angle, so 30 gives -30
        // and 350 gives 10.
        return angle < 180 ? -angle : 360 - angle;
    }
}
