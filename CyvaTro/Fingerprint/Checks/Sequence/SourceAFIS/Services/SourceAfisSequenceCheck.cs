/*
 * Compares the latest fingerprint image against earlier captures with SourceAFIS to catch fingers
 * given in the wrong place or order. SetImage must be called first: it makes the image the current
 * one, keeps a matcher for each rolled position, and for a flat slap with segments crops each
 * segment into its own matcher. CheckSequence, CheckSlapsVsRolls and MatchFingers each build a
 * template from the current image and compare its score with MatchingThreshold. Initialize and
 * Dispose empty both matcher stores.
 */
using CyvaTro.Fingerprint.Checks.Abstract;

using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;

using SourceAFIS;
using System.ComponentModel.Composition;
using System.Drawing;
using CyvaTro.Efts.Extension;

namespace CyvaTro.Fingerprint.Checks.Sequence.SourceAFIS.Services
{
/// <summary>
/// NonShared makes MEF create a new instance for each import, so stored matchers are never shared
/// between importers.
/// </summary>
[Export(typeof(ISequenceCheck))]
[PartCreationPolicy(CreationPolicy.NonShared)]
[ExportMetadata("IsNullObject", false)]
    public class SourceAfisSequenceCheck : ISequenceCheck, IDisposable
    {
        /// <summary>
        /// Holds one matcher per rolled position; a later capture of the same position replaces the
        /// earlier one.
        /// </summary>
        private Dictionary<FingerPosition, FingerprintMatcher> _fingerprintMatchers
            = new Dictionary<FingerPosition, FingerprintMatcher>();
        /// <summary>
        /// Keys are (slap position, segment position), built in SetImage and looked up as (slap
        /// target, finger).
        /// </summary>
        private Dictionary<(FingerPosition FingerPosition, FingerPosition SlapFingerPosition),
                           FingerprintMatcher> _slapFingerprintMatchers
            = new Dictionary<(FingerPosition FingerPosition, FingerPosition SlapFingerPosition),
                             FingerprintMatcher>();
        /// <summary>
        /// Set by SetImage; every check builds its template from this image.
        /// </summary>
        private FingerprintImage? _currentImage;

        /// <summary>
        /// A score equal to or above this counts as a match.
        /// </summary>
        public int MatchingThreshold { get; set; } = 20;

        public bool CanCheckExpectedFingers => false;

        public bool IsBothThumbs { get; set; }

        /// <summary>
        /// Returns false on the first stored finger under another position that scores at or above
        /// the threshold, since the current image then resembles a different finger. It returns
        /// true when nothing matches or nothing is stored.
        /// </summary>
        public bool CheckSequence(FingerPosition fingerPosition)
        {
            var currentFinger = new FingerprintTemplate(_currentImage);
            foreach (var fp in _fingerprintMatchers.Where(x => x.Value is not null))
            {
                if (fp.Key.IsFlat() && fingerPosition.IsRolled())
                    continue;
                // The finger's own position is excluded so that a recapture of the same finger
                // does not fail.
                if (fp.Key != fingerPosition &&
                    fp.Value.Match(currentFinger) >= MatchingThreshold)
                {
                    return false;
                }
            }
            return true;
        }

        public bool CheckSlapsVsRolls(FingerPosition fingerPosition)
        {
            // Picks the slap that should contain this finger; IsBothThumbs selects the other
            // mapping.
            var slapTarget = IsBothThumbs
                ? fingerPosition.GetSlapTargetBothThumbs()
                : fingerPosition.GetSlapTarget();
            var currentFinger = new FingerprintTemplate(_currentImage);

            // A missing slap segment yields false rather than an exception.
            if (!_slapFingerprintMatchers.ContainsKey((slapTarget, fingerPosition)))
                return false;

            return _slapFingerprintMatchers[(slapTarget, fingerPosition)]
                        .Match(currentFinger) >= MatchingThreshold;
        }

        public int GetNumberSlapDigits(FingerPosition fingerPosition)
        {
            return fingerPosition.GetPieces().Length;
        }

        public void Initialize()
        {
            _fingerprintMatchers = new Dictionary<FingerPosition, FingerprintMatcher>();
            _slapFingerprintMatchers
                = new Dictionary<(FingerPosition FingerPosition, FingerPosition SlapFingerPosition),
                                FingerprintMatcher>();
        }

        /// <summary>
        /// Tries the rolled matcher first and falls back to the slap segment. For a flat
        /// comparisonFinger, the finger itself is used as the slap part of the key.
        /// </summary>
        public bool MatchFingers(FingerPosition fingerPosition, FingerPosition comparisonFinger)
        {
            var currentFinger = new FingerprintTemplate(_currentImage);
            // If the stored matcher is null, the lifted comparison of a null score is false, so
            // the code falls through to the slap lookup.
            if (_fingerprintMatchers.ContainsKey(comparisonFinger) &&
                _fingerprintMatchers[comparisonFinger]?.Match(currentFinger) >= MatchingThreshold)
            {
                return true;
            }

            var isFlat = comparisonFinger.IsFlat();
            var slapTarget =
                isFlat
                    ? comparisonFinger
                    : IsBothThumbs
                        ? comparisonFinger.GetSlapTargetBothThumbs()
                        : comparisonFinger.GetSlapTarget();
            if (!_slapFingerprintMatchers.ContainsKey((slapTarget, comparisonFinger)))
                return false;

            var imgMatch =
                _slapFingerprintMatchers[(slapTarget, comparisonFinger)].Match(currentFinger);
            return imgMatch >= MatchingThreshold;
        }

        public void SetCardScanMode()
        {
        }

        public void SetFingerMissing(FingerPosition fingerPosition, string annotation)
        {
        }

        public void SetImage(FingerPosition fingerPosition,
                             byte[] rawData,
                             Size size,
                             int dpi,
                             FingerprintSegment[]? segments = default)
        {
            var fpImageOptions = new FingerprintImageOptions()
            {
                Dpi = dpi
            };

            // Segments are only used for flat positions; for rolled positions they are ignored.
            if (fingerPosition.IsFlat() && segments != null)
            {
                foreach (var segment in segments)
                {
                    var fingerImage = CropImageData(rawData, size, segment.Rectangle);
                    var fpMatcher = new FingerprintMatcher(new FingerprintTemplate(new FingerprintImage(
                                                                            segment.Rectangle.Width,
                                                                            segment.Rectangle.Height,
                                                                            fingerImage,
                                                                            fpImageOptions)));
                    var dictKey = (fingerPosition, segment.Position);
                    // Overwrites an existing entry so that a recaptured slap replaces its older
                    // segments.
                    if (!_slapFingerprintMatchers.ContainsKey(dictKey))
                        _slapFingerprintMatchers.Add(dictKey, fpMatcher);
                    else
                        _slapFingerprintMatchers[dictKey] = fpMatcher;
                }
            }

            // The whole uncropped image becomes current for every position, after any segments are
            // stored.
            _currentImage = new FingerprintImage(size.Width, size.Height, rawData, fpImageOptions);

            if (fingerPosition.IsRolled())
            {
                var fpMatcher = new FingerprintMatcher(new FingerprintTemplate(_currentImage));
                if (!_fingerprintMatchers.ContainsKey(fingerPosition))
                {
                    _fingerprintMatchers.Add(fingerPosition, fpMatcher);
                }
                else
                {
                    _fingerprintMatchers[fingerPosition] = fpMatcher;
                }
            }
        }

        /// <summary>
        /// Assumes one byte per pixel, row-major, with a row stride of imgSize.Width. Example:
        /// width 100 with window X=10, Y=20, W=30, H=40 starts at 20*100+10=2010, and row r copies
        /// 30 bytes from 2010+100r to 30r. A window that runs past the buffer makes Array.Copy
        /// throw.
        /// </summary>
        private byte[] CropImageData(byte[] bytes, Size imgSize, Rectangle window)
        {
            var bmpCropped = new byte[window.Width * window.Height];
            var l = window.Y * imgSize.Width + window.X;
            for (var r = 0; r < window.Height; r++)
            {
                Array.Copy(bytes, l + r * imgSize.Width, bmpCropped, r * window.Width, window.Width);
            }
            return bmpCropped;
        }

        public void SetLiveScanMode()
        {
        }

        /// <summary>
        /// Empties both stores and drops the current image; Initialize replaces the dictionaries
        /// before reuse.
        /// </summary>
        public void Dispose()
        {
            _fingerprintMatchers?.Clear();
            _slapFingerprintMatchers?.Clear();
            _currentImage = null;
        }
    }
}
