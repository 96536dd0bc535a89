/*
 * Validates and stores a fingerprint image captured outside a live scanner, using pluggable
 * segmentation, sequence, angle, handedness and quality checkers. Initialize must run first: it
 * creates the checkers from their factories, and every other method dereferences them with the
 * null-forgiving operator. ProcessNonLiveScan segments the image, hands it to the sequence
 * checker, and optionally crops and re-segments it. It then either runs the checks or writes the
 * image with its quality and segment data into the EFTS file and saves it. The check methods share
 * the _errors list, each appending a user-facing message on failure, and that list is the call's
 * result, empty on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Abstract;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Fingerprint.Segmentation.Abstract;
using CyvaTro.Models;
using CyvaTro.Fingerprint.Properties;

namespace CyvaTro.Fingerprint.Services;

public class ProcessFingerprint : IProcessFingerprintService
{
    private readonly IFingerprintSegmentorFactory _segmentorFactory;
    private readonly ISequenceCheckFactory _sequenceCheckFactory;
    private readonly IAngleCheckFactory _angleCheckFactory;
    private readonly IQualityFactory _qualityFactory;
    private readonly IHandCheckFactory _handCheckFactory;
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly ITrimFingerprint _trimFingerprint;
    private readonly CyvaTro.Models.AdministrationSettings _administrationSettings;

    /// <summary>
    /// Set by Initialize and null until then.
    /// </summary>
    private ISegmentor? _segmentor;
    private ISequenceCheck? _sequenceCheck;    
    private IAngleCheck? _angleCheck;
    private IQuality? _qualityCheck;
    private IHandCheck? _handCheck;

    /// <summary>
    /// Replaced at the start of each ProcessNonLiveScan; the check methods append to whichever list
    /// is current, so it holds only the current call's messages.
    /// </summary>
    private List<CaptureError> _errors;

    [ImportingConstructor]
    private ProcessFingerprint(
        ISequenceCheckFactory sequenceCheckFactory,
        IAngleCheckFactory angleCheckFactory,
        IQualityFactory qualityFactory,
        IHandCheckFactory handCheckFactory,
        CyvaTro.Models.AdministrationSettings administrationSettings,
        IEftsFileInfo eftsFileInfo,
        ITrimFingerprint trimFingerprint,
        IFingerprintSegmentorFactory segmentorFactory)
    {
        _sequenceCheckFactory = sequenceCheckFactory;
        _angleCheckFactory = angleCheckFactory;
        _qualityFactory = qualityFactory;
        _handCheckFactory = handCheckFactory;
        _administrationSettings = administrationSettings;
        _eftsFileInfo = eftsFileInfo;
        _trimFingerprint = trimFingerprint;
        _segmentorFactory = segmentorFactory;
    }

    public void Initialize()
    {
        _segmentor = _segmentorFactory.Create();
        _sequenceCheck = _sequenceCheckFactory.Create();
        // Tells the sequence checker whether the capture profile includes a plain both-thumbs
        // impression; a null profile counts as not included.
        _sequenceCheck.IsBothThumbs = _eftsFileInfo.CaptureProfile?.IsIncluded(FingerPosition.PlainBothThumbs) == true;
        _angleCheck = _angleCheckFactory.Create();
        _handCheck = _handCheckFactory.Create();
        _qualityCheck = _qualityFactory.Create();
    }

    /// <summary>
    /// With save false it only runs the checks and reports errors. With save true it stores the
    /// image without running them. The returned list is empty when nothing failed.
    /// </summary>
    public List<CaptureError> ProcessNonLiveScan(FingerPosition position, byte[] bytes, System.Drawing.Size size, double dpi, bool save = false)
    {
        _errors = new List<CaptureError>();

        FingerprintSegment[] segments;

        try
        {
            // Segment slap
            segments = _segmentor!.SegmentSlap(_eftsFileInfo.EftsFile.Annotations, position, bytes, size);
        }

        catch(Exception ex)
        {
            _errors.Add(new CaptureError($"{Resources.SegmentFailed}:\n{ex.Message}"));
            return _errors;
        }
       

        // With no segments the raw image is still put into the in-memory EFTS record, so it is
        // kept when the file is saved later, yet the call reports an error.
        if (segments.Length == 0)
        {
            // not saving right now, but we'll need to save it when done.
            _eftsFileInfo.EftsFile.Fingerprints.SetFingerprint(position, bytes, size);
            _errors.Add(new CaptureError("No segments found."));
            return _errors;
        }

        try
        {
            // SetImage receives the untrimmed image and the first segmentation, even when trimming
            // follows.
            _sequenceCheck!.SetImage(position, bytes, size, (int)dpi, segments);
        }

        catch (Exception ex)
        {
            _errors.Add(new CaptureError($"Error setting image:\n{ex.Message}"));
            return _errors;
        }

        var actualSize = size;

        
        // Trimming needs a non-null CaptureProfile (.Value) and may shrink actualSize through ref;
        // when trimming is disabled the original bytes and size are kept.
        var trimBytes = _administrationSettings.EnableCropPageTrimming 
            ? _trimFingerprint.TrimImageData(position, _eftsFileInfo.CaptureProfile.Value, bytes, ref actualSize, segments)
            : bytes;
        
        // we need to get the segments again if the image was trimmed.
        if (actualSize != size)
        {           
            // Segment rectangles from the full image no longer line up with the cropped pixels, so
            // they are recomputed on the trimmed bytes. If the crop kept the original size, the
            // first segmentation is reused.
            try
            {
                // Segment slap
                segments = _segmentor!.SegmentSlap(_eftsFileInfo.EftsFile.Annotations, position, trimBytes, actualSize);
            }

            catch (Exception ex)
            {
                _errors.Add(new CaptureError($"{Resources.SegmentFailed}:\n{ex.Message}"));
                return _errors;
            }
        }

        if (!save)
        {
            // just checking the sequence, don't save it.
            try
            {
                // Checks record their own failures in _errors, and an exception from a checker is
                // turned into one more error instead of propagating.
                SequenceCheckNonLiveScan(position, segments);
            }

            catch (Exception ex)
            {
                _errors.Add(new CaptureError(ex.Message));
                return _errors;
            }

        }
        else
        {
            // Stores the trimmed bytes and size, which match the segments that the quality and
            // segment data are taken from.
            _eftsFileInfo.EftsFile.Fingerprints.SetFingerprint(position, trimBytes, actualSize);
            _eftsFileInfo.EftsFile.Fingerprints.SetNonLiveScan(position);
            

            // Quality and segmentation data are stored only when the capture profile asks for
            // them; segmentation is decided per position.
            if (_eftsFileInfo.CaptureProfile.Value.NeedsQuality())
            {
                _eftsFileInfo.EftsFile.Fingerprints.SetFingerprintQuality(position, segments);
            }
            if (_eftsFileInfo.CaptureProfile.Value.NeedsSegmentation(position))
            {
                _eftsFileInfo.EftsFile.Fingerprints.SetFingerprintSegments(position, segments);
            }
            // OnChanged runs after the image, quality and segments are set. The DPR field is then
            // stamped with today's date before the whole file is saved.
            _eftsFileInfo.EftsFile.Fingerprints.OnChanged(position);

            _eftsFileInfo.EftsFile.SetField<Efts.Validation.RecordTypes.Type02.DPR>(DateTime.Today);
            _eftsFileInfo.Save();
        }

        return _errors;

    }

    /// <summary>
    /// Runs every applicable check without stopping, so one call can report several errors.
    /// Four-finger flats get angle and handedness checks. All flats get digit count, per-segment
    /// quality and, for thumbs, a cross-check. Rolls get quality, then either slaps-versus-rolls or
    /// sequence, depending on CompareSlapsVsRolls.
    /// </summary>
    private void SequenceCheckNonLiveScan(FingerPosition fingerPosition, FingerprintSegment[] segments)
    {
        if (fingerPosition.IsFourFingerFlat())
        {
            CheckAngle(fingerPosition);
            CheckHandedness(fingerPosition);
        }

        if (fingerPosition.IsFlat())
        {
            CheckExpectedFingers(segments, fingerPosition);

            CheckSlapQuality(fingerPosition, segments);

            if (fingerPosition.IsFlatThumb())
            {
                CheckFlats(fingerPosition);
            }
        }

        else //ROLLED
        {
            CheckRollQuality(fingerPosition);

            if (_administrationSettings.CompareSlapsVsRolls)
            {
                CheckSlapsVsRolls(fingerPosition);
            }
            else
            {
                CheckSequence(fingerPosition);
            }
        }
    }

    /// <summary>
    /// Runs the same checks as SequenceCheckNonLiveScan but returns false at the first failure, so
    /// it adds at most one message. Flat thumbs return CheckFlats' result, and other flats pass
    /// after the quality check.
    /// </summary>
    private bool SequenceCheckLiveScan(FingerPosition fingerPosition, FingerprintSegment[] segments)
    {
        if (fingerPosition.IsFourFingerFlat())
        {
            if (!CheckAngle(fingerPosition))
            {
                return false;
            }
            if (!CheckHandedness(fingerPosition))
            {
                return false;
            }
        }

        if (fingerPosition.IsFlat())
        {
            if (!CheckExpectedFingers(segments, fingerPosition))
            {
                return false;
            }

            if (!CheckSlapQuality(fingerPosition, segments))
            {
                return false;
            }

            if (fingerPosition.IsFlatThumb())
            {
                return CheckFlats(fingerPosition);
            }
        }

        else //ROLLED
        {
            if (!CheckRollQuality(fingerPosition))
            {
                return false;
            }

            if (_administrationSettings.CompareSlapsVsRolls)
            {
                if (!CheckSlapsVsRolls(fingerPosition))
                {
                    return false;
                }
            }

            else if (!CheckSequence(fingerPosition))
            {
                return false;
            }
        }
        return true;
    }
    private bool CheckRollQuality(FingerPosition fingerPosition)
    {
        // Rolled prints are judged by the quality checker as a whole rather than per segment.
        if (_qualityCheck!.CheckQuality(fingerPosition))
            return true;

        _errors.Add(new CaptureError(Resources.LowQualityFinger));
        return false;
    }

    /// <summary>
    /// Gathers every segment rated Poor into one message. For example, two poor segments give "The
    /// quality of the &lt;name&gt;, &lt;name&gt; was poor."; with none, it returns true without
    /// adding an error.
    /// </summary>
    private bool CheckSlapQuality(FingerPosition fingerPosition, FingerprintSegment[] segments)
    {
        var poorQuality = new StringBuilder();

        foreach (var segment in segments)
        {
            if (segment.Quality != NfiqQualityScore.Poor)
                continue;

            if (poorQuality.Length == 0)
            {
                poorQuality.Append("The quality of the ");
            }
            else
            {
                poorQuality.Append(", ");
            }

            poorQuality.Append($"{FingerName.GetFingerName(segment.Position)}");
        }

        if (poorQuality.Length == 0)
            return true;

        poorQuality.Append(" was poor.");
        _errors.Add(new CaptureError(poorQuality.ToString()));

        return false;
    }

    private bool CheckHandedness(FingerPosition fingerPosition)
    {
        // Handedness is tested only when the annotations expect all four digits, so a slap with an
        // annotated missing finger passes.
        if (_eftsFileInfo.EftsFile.Annotations.GetExpectedDigits(fingerPosition) != 4)
            return true;

        if (_handCheck!.CheckHandedness(fingerPosition))
            return true;


        // A failed check on a left slap is reported as a right hand given, and the reverse for a
        // right slap.
        switch (fingerPosition)
        {
            case FingerPosition.PlainLeftFour:
                _errors.Add(new CaptureError(Resources.RightHandSlapGiven));
                break;

            case FingerPosition.PlainRightFour:
                _errors.Add(new CaptureError(Resources.LeftHandSlapGiven));
                break;
        }
        return false;
    }

    private bool CheckExpectedFingers(FingerprintSegment[] segments, FingerPosition fingerPosition)
    {
        // Compares the segment count with the annotated expectation; for example, expected 4 with
        // 3 found gives "Expected 4, but only 3 were found".
        var foundDigits = segments.Length;
        var expected = _eftsFileInfo.EftsFile.Annotations.GetExpectedDigits(fingerPosition);
        if (foundDigits == expected)
            return true;
        if (foundDigits > expected)
        {
            _errors.Add(new CaptureError($"Expected {expected}, but {foundDigits} were found"));
            return false;
        }
            
        _errors.Add(new CaptureError($"Expected {expected}, but only {foundDigits} were found"));
        return false;

    }

    private bool CheckAngle(FingerPosition fingerPosition)
    {
        var angle = _angleCheck!.CheckAngle(fingerPosition);

        // Only one direction is limited for each hand. A left slap fails below -40 and a right
        // slap above 40, so -45 fails for the left while +50 passes there. Other positions always
        // pass.
        switch (fingerPosition)
        {
            case FingerPosition.PlainLeftFour:

                if (angle < -40)
                {
                    _errors.Add(new CaptureError(Resources.AngleTooHigh));
                    return false;
                }

                break;

            case FingerPosition.PlainRightFour:

                if (angle > 40)
                {
                    _errors.Add(new CaptureError(Resources.AngleTooHigh));
                    return false;
                }

                break;
        }

        return true;
    }

    private bool CheckSequence(FingerPosition fingerPosition)
    {
        if (_sequenceCheck!.CheckSequence(fingerPosition))
            return true;

        _errors.Add(new CaptureError(Resources.SequenceCheckFailed));
        return false;
    }

    private bool CheckFlats(FingerPosition fingerPosition)
    {
        // A plain thumb passes only when it does not match the opposite hand's rolled thumb. A
        // match, or any position outside these two cases, adds a sequence failure.
        switch (fingerPosition)
        {
            case FingerPosition.PlainLeftThumb:
                if (!_sequenceCheck!.MatchFingers(fingerPosition, FingerPosition.RightThumb))
                    return true;
                break;

            case FingerPosition.PlainRightThumb:
                if (!_sequenceCheck!.MatchFingers(fingerPosition, FingerPosition.LeftThumb))
                    return true;
                break;
        }

        _errors.Add(new CaptureError(Resources.SequenceCheckFailed));
        return false;
    }

    private bool CheckSlapsVsRolls(FingerPosition fingerPosition)
    {

        if (_sequenceCheck!.CheckSlapsVsRolls(fingerPosition))
            return true;

        // The message names the position being checked.
        _errors.Add(new CaptureError("Finger does not match " + FingerName.GetFingerName(fingerPosition)));
        return false;

    }

}
