/*
 * Exposes the library Fenlaza segmentation to MEF as a single shared ISegmentor export, with
 * IsNullObject metadata set to true.
 */
using System.ComponentModel.Composition;
using CyvaTro.Fingerprint.Segmentation.Abstract;
using CyvaTro.Abstract;

namespace CyvaTro.Fingerprint.Segmentation.Fenlaza.Services
{
    [Export(typeof (ISegmentor))]
    [ExportMetadata("IsNullObject", true)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class FenlazaSegmentation : CyvaTro.Libraries.Fenlaza.Services.FenlazaSegmentation
    {
        /// <summary>
        /// The container fills both parameters from its own exports before building the part.
        /// </summary>
        [ImportingConstructor]
        public FenlazaSegmentation(IFileLocations fileLocations, IEftsFileInfo eftsFileInfo) : base(fileLocations, eftsFileInfo)
        {
        }
    }
}
