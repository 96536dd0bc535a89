/*
 * Turns a device diagnostic bit mask into localized resource strings for the IErrorMessages
 * contract. The integer is cast to the DiagnosticMessage flags enum and tested with HasFlag:
 * GetError keeps only the first match from a short priority list, while GetDiagnostics collects
 * one message per matching flag from a longer list. The exception overload returns null and both
 * retry checks return false, whatever the input.
 */
using System;
using System.Collections.Generic;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Libraries.Greenbit.Enums;
using CyvaTro.Libraries.Greenbit.Properties;

namespace CyvaTro.Libraries.Greenbit.Services;

public class ErrorMessages : IErrorMessages
{
    /// <summary>
    /// Returns the message for the first flag that matches in the order below, so earlier checks
    /// take priority; for example a code holding both ScannerFailure and TooFastRoll yields only
    /// the scanner-failure text. Only eight flags are considered here, and a code whose set bits
    /// match none of them yields an empty string rather than null.
    /// </summary>
    public string GetError(int error)
    {
        // Any integer is accepted, and set bits that no check below tests are ignored.
        var diagMessageCode = (DiagnosticMessage)error;
        if (diagMessageCode.HasFlag(DiagnosticMessage.ScannerSurfaceNotNormal))
        {
            return Resources.Diag_Scanner_Surface_Short;
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.ScannerFailure))
        {
            return Resources.Diag_Scanner_Failure_Short;
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.CompositionSlow))
        {
            return Resources.Diag_Composition_Slow;
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.FlatFingerSliding))
        {
            return Resources.FlatFingerSlidingDiagMessString;
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.ExtLightTooStrong))
        {
            return Resources.Diag_External_Light;
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.ImproperRoll))
        {
            return Resources.ImproperRollDiagMessString;
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.TooFastRoll))
        {
            return Resources.Diag_Too_Fast_Roll_Short;
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.TooNarrowRoll))
        {
            return Resources.TooNarrowRollDiagMessString;
        
        }

        return string.Empty;
    }

    /// <summary>
    /// No exception is mapped to text; the result is always null, which the nullable return type
    /// allows.
    /// </summary>
    public string? GetError(Exception e)
    {
        return null;
    }

    /// <summary>
    /// Adds a message for every matching flag, in the fixed order of the checks below rather than
    /// by bit value. A code with ScannerFailure and TooFastRoll yields two entries, scanner failure
    /// first. When nothing matches, an empty array is returned, never null.
    /// </summary>
    public string[] GetDiagnostics(int errorCode)
    {
        var diagMessageCode = (DiagnosticMessage)errorCode;
        var result = new List<string>();
        if (diagMessageCode.HasFlag(DiagnosticMessage.ScannerSurfaceNotNormal))
        {
            result.Add(Resources.Diag_Scanner_Surface_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.ScannerFailure))
        {
            result.Add(Resources.Diag_Scanner_Failure_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.CompositionSlow))
        {
            result.Add(Resources.Diag_Composition_Slow);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.FlatFingerSliding))
        {
            result.Add(Resources.FlatFingerSlidingDiagMessString);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.ExtLightTooStrong))
        {
            result.Add(Resources.Diag_External_Light);
        }
        // The FlatFinger region flags here and the OutsideBorder and DisplacedDown flags further
        // down share the same four resource strings, so a code with both FlatFingerOutOfRegionLeft
        // and OutsideBorderLeft set produces the same text twice, because the list is not
        // de-duplicated.
        if (diagMessageCode.HasFlag(DiagnosticMessage.FlatFingerOutOfRegionLeft))
        {
            result.Add(Resources.Diag_Finger_Out_Region_Left_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.FlatFingerOutOfRegionRight))
        {
            result.Add(Resources.Diag_Finger_Out_Region_Right_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.FlatFingerOutOfRegionTop))
        {
            result.Add(Resources.Diag_Finger_Out_Region_Top_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.FlatFingerDisplacedDown))
        {
            result.Add(Resources.Diag_Finger_Displaced_Down);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.FakeFingerDetectedAutoCaptureBlocked))
        {
            result.Add(Resources.AutoCaptureBlockedForFakeFingerDetectionString);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.ImproperRoll))
        {
            result.Add(Resources.ImproperRollDiagMessString);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.TooFastRoll))
        {
            result.Add(Resources.Diag_Too_Fast_Roll_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.TooNarrowRoll))
        {
            result.Add(Resources.TooNarrowRollDiagMessString);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.OutsideBorderLeft))
        {
            result.Add(Resources.Diag_Finger_Out_Region_Left_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.OutsideBorderRight))
        {
            result.Add(Resources.Diag_Finger_Out_Region_Right_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.OutsideBorderTop))
        {
            result.Add(Resources.Diag_Finger_Out_Region_Top_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.DisplacedDown))
        {
            result.Add(Resources.Diag_Finger_Displaced_Down);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.RollDirectionRight))
        {
            result.Add(Resources.RollDirRightDiagMessString);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.RollDirectionLeft))
        {
            result.Add(Resources.RollDirLeftDiagMessString);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.DryFinger))
        {
            result.Add(Resources.Diag_Dry_Finger);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.WetFinger))
        {
            result.Add(Resources.Diag_Wet_Finger_Short);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.TooShortVerticalRoll))
        {
            result.Add(Resources.TooShortVerticalRollDiagMessString);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.RollDirectionDown))
        {
            result.Add(Resources.RollDirDownDiagMessString);
        }
        if (diagMessageCode.HasFlag(DiagnosticMessage.RollDirectionUp))
        {
            result.Add(Resources.RollDirUpDiagMessString);
        }

        return result.ToArray();
    }

    /// <summary>
    /// Both retry checks return false for every input, so no error code or exception is reported as
    /// retryable.
    /// </summary>
    public bool IsRetryable(int error)
    {
        return false;
    }

    public bool IsRetryable(Exception e)
    {
        return false;
    }
}
