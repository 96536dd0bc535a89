/*
 * Signature of the callback the native acquisition layer invokes per event, with error code, frame
 * pointer and frame geometry.
 */
using CyvaTro.Libraries.Greenbit.Enums;
using System;

namespace CyvaTro.Libraries.Greenbit.Structs
{
    public delegate int AcquisitionEventsManagerCallback(AcquisitionEvents acquisitionEvent, ErrorCodes errorCode, CapturedEventInfo eventInfo, IntPtr framePtr, int width, int height, double currentFrameRate, double nominalFrameRate, DiagnosticMessage diagnosticMessage, IntPtr userDefinedParameters);
}
