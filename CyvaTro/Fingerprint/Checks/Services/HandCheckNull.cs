/*
 * Supplies the default hand check, which HandCheckFactory returns only when no other IHandCheck is
 * exported. It reports every hand as correct.
 */
using System.ComponentModel.Composition;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Checks.Services
{
    [Export(typeof(IHandCheck)), PartCreationPolicy(CreationPolicy.Shared),
    ExportMetadata("IsNullObject", true)]
    public class HandCheckNull : IHandCheck
    {
        public bool CheckHandedness(FingerPosition fingerPosition)
        {
            return true;
        }
    }
}
