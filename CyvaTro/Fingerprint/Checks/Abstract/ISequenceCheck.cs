using System;
using System.Drawing;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Fingerprint.Checks.Abstract
{
    public interface ISequenceCheck : IDisposable
    {
        void Initialize();
        /// <summary>
        /// segments is optional and defaults to null; the null implementation ignores every
        /// argument.
        /// </summary>
        void SetImage(FingerPosition fingerPosition, byte[] rawData, Size size, int dpi, FingerprintSegment[] segments = null);
        //Sets both sequence errors and sequnece match mandatory values... call before check sequence and match fingers
        bool CheckSequence(FingerPosition fingerPosition);
        /// <summary>
        /// The null implementation always returns true, so slap and roll mismatches pass unflagged.
        /// </summary>
        bool CheckSlapsVsRolls(FingerPosition fingerPosition);
        //Get the number of fingers that should be in a slap
        int GetNumberSlapDigits(FingerPosition fingerPosition);

        //Returns true if the targetPosition is similar enough to the comparisonPosition
        bool MatchFingers(FingerPosition targetPosition, FingerPosition comparisonPosition);

        //Used to tell master process that we will not capture a finger, because it was missing/amputated
        void SetFingerMissing(FingerPosition fingerPosition, string annotation);

        /// <summary>
        /// False for the null object, so callers must not rely on expected-finger checks.
        /// </summary>
        bool CanCheckExpectedFingers { get;}

        //Used when capturing both thumbs so that a right thumb match will be allowed
        bool IsBothThumbs { set; get;}
        //Set the threshold for the thumb matching sensitivity.
        int MatchingThreshold { set; get; }

        //Configures this instance for live scanning
        void SetLiveScanMode();

        //Configures this instance for card scanning.
        void SetCardScanMode();
    }
}
