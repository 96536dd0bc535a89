/*
 * Exercises the Integrated Biometrics wrapper: turning the SDK's native array of segment corners
 * into finger rectangles, classifying result codes, and setting the Kojak finger lights.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Enums;
using CyvaTro.Libraries.IntegratedBiometrics.Sdk;
using CyvaTro.Libraries.IntegratedBiometrics.Services;
using IBscanUltimate.DLL;
using Xunit;

namespace CyvaTro.Tests.Scanners;

public class IntegratedBiometricsTests
{
    [Fact]
    public void Segments_BecomeFingerBoxesInSlapOrder()
    {
        // Four corner points per finger, x then y: the first finger's corners span x 10 to 110 and
        // y 20 to 300, and the second's span x 200 to 330 and y 40 to 380.
        short[] corners = [10, 20, 110, 25, 105, 300, 12, 290, 200, 40, 330, 40, 330, 380, 200, 380];
        // GetSegments reads from a native pointer, so the corners are copied to unmanaged memory,
        // which is freed in the finally block.
        var positions = Marshal.AllocHGlobal(corners.Length * sizeof(short));
        try
        {
            Marshal.Copy(corners, 0, positions, corners.Length);
            var segments = new IntegratedBiometricsSdk().GetSegments(FingerPosition.PlainLeftFour, positions, IntPtr.Zero, 2);

            // For a left four slap, the first segment is the little finger and the second is the
            // ring finger.
            Assert.Equal([FingerPosition.LeftLittle, FingerPosition.LeftRing], segments.Select(x => x.Position));
            Assert.Equal(Rectangle.FromLTRB(10, 20, 110, 300), segments[0].Rectangle);
            Assert.Equal(Rectangle.FromLTRB(200, 40, 330, 380), segments[1].Rectangle);
        }
        finally
        {
            Marshal.FreeHGlobal(positions);
        }
    }

    [Fact]
    public void ErrorMessages_SuccessIsSilent_WarningsAreRetryable_ErrorsAreNot()
    {
        var messages = new ErrorMessages();

        // Code 0 yields no message; -2 is treated as a non-retryable error with no diagnostics,
        // and 3 as a retryable warning with one diagnostic.
        Assert.Null(messages.GetError(0));
        Assert.False(string.IsNullOrEmpty(messages.GetError(-2)));
        Assert.False(messages.IsRetryable(-2));
        Assert.True(messages.IsRetryable(3));
        Assert.Single(messages.GetDiagnostics(3));
        Assert.Empty(messages.GetDiagnostics(-2));
    }

    [Fact]
    public void KojakLights_LightTheFingersOfThePosition()
    {
        var sdk = new IntegratedBiometricsSdk();
        Assert.True(sdk.Initialize());
        var lights = new LightsKojak(sdk);
        try
        {
            lights.Show(FingerPosition.PlainBothThumbs, FingerColor.Green);
            Assert.Equal(1u | 1u << 15, IBSU.LedMask); // right thumb (bits 0-2), left thumb (bits 15-17)

            lights.Show(FingerPosition.PlainRightIndexMiddle, FingerColor.Yellow);
            // Following the three-bit groups, the right index and middle fingers start at bits 3
            // and 6, and yellow sets two bits in each group where green set one.
            Assert.Equal(3u << 3 | 3u << 6, IBSU.LedMask);

            lights.Show(FingerPosition.LeftLittle, FingerColor.Unknown);
            Assert.Equal(0u, IBSU.LedMask);
        }
        finally
        {
            sdk.CloseAllDevices();
        }
    }
}
