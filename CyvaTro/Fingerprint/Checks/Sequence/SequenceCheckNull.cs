/*
 * Provides the do-nothing sequence check that SequenceCheckFactory returns when no other
 * ISequenceCheck is exported. Sequence and slap-versus-roll checks pass, finger matching fails,
 * and image, mode and missing-finger calls are ignored, so the capture flow can still run without
 * a real checker.
 */
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using CyvaTro.Efts.Classes;

namespace CyvaTro.Fingerprint.Checks.Sequence
{
    [Export(typeof(ISequenceCheck)), PartCreationPolicy(CreationPolicy.Shared),
     ExportMetadata("IsNullObject", true)]
    public class SequenceCheckNull : ISequenceCheck, IDisposable
    {
        public void Initialize() { }
        public bool CanCheckExpectedFingers => false;
        /// <summary>
        /// These properties only hold what callers set, and nothing in this class reads them.
        /// </summary>
        public bool IsBothThumbs { get; set; }
        public int MatchingThreshold { get; set; }
        public bool CheckSequence(FingerPosition fingerPosition)
        {
            return true;
        }

        public bool MatchFingers(FingerPosition fingerPosition, FingerPosition comparisonFinger)
        {
            return false;
        }

        public bool CheckSlapsVsRolls(FingerPosition fingerPosition)
        {
            return true;
        }

        public void SetImage(FingerPosition fingerPosition, byte[] rawData, Size size, int dpi, FingerprintSegment[] segments = null)
        {
        }

        public void SetLiveScanMode()
        {
        }

        public void SetCardScanMode()
        {
        }

        public int GetNumberSlapDigits(FingerPosition fingerPosition)
        {
            // This delegates to FingerName instead of inspecting an image, since SetImage stores
            // nothing.
            return FingerName.GetFingerCount(fingerPosition);
        }

        public void Dispose()
        {
            // ignored
        }

        public void SetFingerMissing(FingerPosition fingerPosition, string annotation)
        {
        }
    }
}
