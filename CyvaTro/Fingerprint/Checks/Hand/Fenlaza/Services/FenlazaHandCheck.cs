/*
 * Checks that a finger position's hand side matches the handedness reported by Fenlaza
 * segmentation, exported through MEF as a non-shared IHandCheck.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Libraries.Fenlaza.Services;

namespace CyvaTro.Fingerprint.Checks.Hand.Fenlaza.Services
{
    [Export(typeof(IHandCheck))]
    [ExportMetadata("IsNullObject", false)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FenlazaHandCheck : IHandCheck
    {
        public FenlazaHandCheck()
        {
        }

        public bool CheckHandedness(FingerPosition fingerPosition)
        {
            // No arguments are passed, so fingerPosition plays no part in detection and only
            // supplies the expected side compared below.
            Side? imageHandednessAndValidityStatus = FenlazaSegmentation.CheckHandedness();
            return fingerPosition.GetSide() == imageHandednessAndValidityStatus;
        }
    }
}
