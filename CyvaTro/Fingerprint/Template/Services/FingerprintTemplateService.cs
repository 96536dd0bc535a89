/*
 * Implements the contract with SourceAFIS. Raw image pixels become a serialized template, and two
 * serialized templates are deserialized and scored, with a fixed threshold deciding the match.
 */
using CyvaTro.Fingerprint.Template.Abstract;
using SourceAFIS;
using System.Drawing;
namespace CyvaTro.Fingerprint.Template.Services
{
    public class FingerprintTemplateService : IFingerprintTemplateService
    {
        /// <summary>
        /// Minimum similarity score counted as a match; a score of exactly 40 passes.
        /// </summary>
        private double _threshold = 40;

        public byte[] GetTemplate(byte[] rawData, Size size, int dpi)
        {
            var image = new FingerprintImage(
                size.Width, size.Height, rawData,
                new FingerprintImageOptions
                {
                    Dpi = dpi
                });

            return new FingerprintTemplate(image).ToByteArray();
        }
        public bool MatchTemplate(byte[] candidate, byte[] target)
        {
            FingerprintTemplate candidateTemplate = new FingerprintTemplate(candidate);
            FingerprintTemplate targetTemplate = new FingerprintTemplate(target);
            // The target becomes the matcher's probe, and the candidate is scored against it.
            FingerprintMatcher matcher = new FingerprintMatcher(targetTemplate);
            var score = matcher.Match(candidateTemplate);

            return score >= _threshold;
        }
    }
}
