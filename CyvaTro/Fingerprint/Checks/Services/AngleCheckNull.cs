/*
 * Null-object angle check, exported as a shared MEF part marked IsNullObject, that reports an
 * angle of 0 for every finger.
 */
using System.ComponentModel.Composition;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Checks.Services
{
    [Export(typeof(IAngleCheck)), PartCreationPolicy(CreationPolicy.Shared),
    ExportMetadata("IsNullObject", true)]
    public class AngleCheckNull : IAngleCheck
    {
        public int CheckAngle(FingerPosition fingerPosition)
        {
            return 0;
        }
    }
}
