/*
 * Checks the message tables and mappings of the Greenbit and Suprema scanner libraries. It covers
 * which text a result code or set of diagnostic flags produces, which codes may be retried or
 * ignored, how Greenbit objects map to biometric types and scan areas, and that Suprema's light
 * calls run against an opened device.
 */
using System.ComponentModel;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Enums;
using CyvaTro.Libraries.Greenbit.Enums;
using CyvaTro.Libraries.Greenbit.Sdk;
using CyvaTro.Libraries.Suprema.Enums;
using CyvaTro.Libraries.Suprema.Sdk;
using CyvaTro.Libraries.Suprema.Services;
using Xunit;
using GreenbitErrors = CyvaTro.Libraries.Greenbit.Services.ErrorMessages;
using SupremaErrors = CyvaTro.Libraries.Suprema.Services.ErrorMessages;

namespace CyvaTro.Tests.Scanners;

public class ScannerMessageTests
{
    [Fact]
    public void Greenbit_ErrorShowsTheFirstDiagnosticInPriorityOrder_DiagnosticsListEveryFlag()
    {
        var messages = new GreenbitErrors();

        // With two flags set, the surface message wins over the narrow-roll message, so GetError
        // follows a priority order, not flag order.
        Assert.Equal("Fingerprint acquisition failed. Check scanner plate surface.",
            messages.GetError((int)(DiagnosticMessage.TooNarrowRoll | DiagnosticMessage.ScannerSurfaceNotNormal)));
        Assert.Equal("Too narrow finger rolling.", messages.GetError((int)DiagnosticMessage.TooNarrowRoll));
        // Greenbit returns an empty string for no flags, where Suprema returns null for success.
        Assert.Equal(string.Empty, messages.GetError(0));

        // Every set flag gets a message, listed in a fixed order rather than the order in which
        // the flags are combined in the expression.
        Assert.Equal(["Finger out of region, despite automatic adjustment, in left area.", "Wet finger. Try again."],
            messages.GetDiagnostics((int)(DiagnosticMessage.WetFinger | DiagnosticMessage.FlatFingerOutOfRegionLeft)));
        Assert.Empty(messages.GetDiagnostics(0));
    }

    [Fact]
    public void Greenbit_ObjectsMapToBiometricTypesAndScanAreas()
    {
        var sdk = new GreenbitSdk();

        Assert.Equal(ScannableBiometricTypes.RollSingleFinger, sdk.GetBiometricTypeFromObject(ScannableObject.RollLeftRing));
        Assert.Equal(ScannableBiometricTypes.FlatSingleFinger, sdk.GetBiometricTypeFromObject(ScannableObject.FlatRightThumb));
        Assert.Equal(ScannableBiometricTypes.FlatSlap4, sdk.GetBiometricTypeFromObject(ScannableObject.Slap4Right));
        Assert.Equal(ScannableBiometricTypes.FlatThumbs2, sdk.GetBiometricTypeFromObject(ScannableObject.Slap2Thumbs));
        // Photo is not a biometric type, so the mapping throws.
        Assert.Throws<InvalidEnumArgumentException>(() => sdk.GetBiometricTypeFromObject(ScannableObject.Photo));

        // For a flat single finger, the two flags choose between FullFrame and RollGa; a
        // four-finger slap stays FullFrame even with both flags set.
        Assert.Equal(ScanAreas.FullFrame, sdk.GetScanAreaFromObjectType(ScannableBiometricTypes.FlatSingleFinger, false, true));
        Assert.Equal(ScanAreas.RollGa, sdk.GetScanAreaFromObjectType(ScannableBiometricTypes.FlatSingleFinger, true, true));
        Assert.Equal(ScanAreas.RollIqs, sdk.GetScanAreaFromObjectType(ScannableBiometricTypes.RollSingleFinger, false, false));
        Assert.Equal(ScanAreas.RollThenar, sdk.GetScanAreaFromObjectType(ScannableBiometricTypes.RolledThenar, false, false));
        Assert.Equal(ScanAreas.FullFrame, sdk.GetScanAreaFromObjectType(ScannableBiometricTypes.FlatSlap4, true, true));
    }

    [Fact]
    public void Greenbit_DeviceNames()
    {
        Assert.Equal("Device Not Initialized", GreenbitSdk.GetDeviceName(null));
        Assert.Equal("Visascan3", GreenbitSdk.GetDeviceName(DeviceName.VisaScan3));
        // A value outside the named devices falls back to a generic name; null means no device has
        // been initialised yet.
        Assert.Equal("Unknown Greenbit Device", GreenbitSdk.GetDeviceName((DeviceName)0xEE));
    }

    [Fact]
    public void Suprema_ErrorTextsAndRetryIgnoreRules()
    {
        var messages = new SupremaErrors();

        Assert.Null(messages.GetError((int)SupremaError.SUCCESS));
        Assert.Equal("Platen is Dirty", messages.GetError((int)SupremaError.SENSOR_DIRTY));
        // A code missing from the table produces a message that carries the raw number.
        Assert.Equal("Suprema returned an unknown error: 12345", messages.GetError(12345));

        Assert.True(messages.IsRetryable((int)SupremaError.ROLL_TOO_FAST));
        Assert.True(messages.IsRetryable((int)SupremaError.TOO_POOR_QUALITY));
        Assert.False(messages.IsRetryable((int)SupremaError.ROLL_SHIFTED));
        Assert.False(messages.IsRetryable((int)SupremaError.SENSOR_DIRTY));

        // SUCCESS counts as ignorable along with the invalid-overlay and unsupported-command
        // codes, while a missing device is not ignorable.
        Assert.True(messages.IsIgnorable((int)SupremaError.SUCCESS));
        Assert.True(messages.IsIgnorable((int)SupremaError.INVALID_OVERLAY_HANDLE));
        Assert.True(messages.IsIgnorable((int)SupremaError.UNSUPPORTED_COMMAND));
        Assert.False(messages.IsIgnorable((int)SupremaError.NO_DEVICE));
    }

    [Fact]
    public void Suprema_LightsAllOffAndFingerLeds_DoNotThrow_ButAnUnopenedDeviceDoes()
    {
        var suprema = new SupremaSdk();
        var lights = new Lights(suprema);
        // Before Initialize and InitDevice, Calibrate throws a plain Exception; Assert.Throws
        // requires that exact type.
        Assert.Throws<Exception>(() => suprema.Calibrate());

        // Initialize must return a nonzero result before the device is opened.
        Assert.NotEqual(0, suprema.Initialize());
        suprema.InitDevice();
        try
        {
            lights.Clear();
            lights.Show(FingerPosition.PlainRightFour, FingerColor.Green);
            lights.Show(FingerPosition.PlainBothThumbs, FingerColor.Amber, true);
        }
        finally
        {
            // Devices are released in the finally block, so a failing light call does not leave
            // the device open for the next test.
            suprema.ExitAllDevices();
        }
    }
}
