/*
 * Contract for building fingerprint templates from raw images and for matching two templates;
 * InheritedExport exports every implementing class under this contract.
 */
using System.ComponentModel.Composition;
using System.Drawing;

namespace CyvaTro.Fingerprint.Template.Abstract
{
    [InheritedExport]
    public interface IFingerprintTemplateService
    {
        byte[] GetTemplate(byte[] rawData, Size size, int dpi);
        bool MatchTemplate(byte[] candidate, byte[] target);
    }
}
