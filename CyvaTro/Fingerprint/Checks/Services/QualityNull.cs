/*
 * Supplies the default quality check, which QualityFactory returns only when no other IQuality is
 * exported. It passes every finger position.
 */
using System.ComponentModel.Composition;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Fingerprint.Checks.Services
{
    [Export(typeof(IQuality)), PartCreationPolicy(CreationPolicy.Shared),
    ExportMetadata("IsNullObject", true)]
    public class QualityNull : IQuality
    {
        public bool CheckQuality(FingerPosition fingerPosition)
        {
            return true;
        }
    }
}
