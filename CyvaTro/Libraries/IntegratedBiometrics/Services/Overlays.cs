/*
 * Keeps the SDK handle of each quadrangle it draws so the boxes can be taken off again;
 * ShowSegments removes the previous set before drawing one green outline of width 2 per
 * quadrangle, and Initialize and Clear both come down to ClearSegments.
 */
using System.Drawing;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Libraries.IntegratedBiometrics.Sdk;

namespace CyvaTro.Libraries.IntegratedBiometrics.Services;

/// <summary>
/// Draws the boxes of the segmented fingers on the scanner's client window.
/// </summary>
public class Overlays(IntegratedBiometricsSdk scanner) : IOverlays
{
    private readonly List<int> _segmentOverlays = [];

    public double FontScale { get; set; } = 1;

    public void Initialize(SizeF size) => Clear();

    public void Clear() => ClearSegments();

    public void SetupCaptureArea(FingerPosition position, CaptureProfile captureProfile)
    {
        // The client window draws its own guide (ROLL_GUIDE_LINE).
    }

    public void ShowSegments(IEnumerable<Quadrangle> quadrangles)
    {
        ClearSegments();
        foreach (var q in quadrangles)
        {
            _segmentOverlays.Add(scanner.AddOverlayQuadrangle(q.TopLeft.X, q.TopLeft.Y, q.TopRight.X, q.TopRight.Y,
                q.BottomRight.X, q.BottomRight.Y, q.BottomLeft.X, q.BottomLeft.Y, 2, Color.Green));
        }
    }

    public void ClearSegments()
    {
        // With no open device the stored handles are dropped without any SDK call.
        if (!scanner.IsInitialized)
        {
            _segmentOverlays.Clear();
            return;
        }

        foreach (var overlay in _segmentOverlays)
        {
            scanner.RemoveOverlay(overlay);
        }

        // Reached only when every RemoveOverlay call returned; a throw leaves all handles, even
        // ones already removed, in the list.
        _segmentOverlays.Clear();
    }
}
