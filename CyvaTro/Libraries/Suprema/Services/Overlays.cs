/*
 * Creates and toggles SDK overlays that mark where fingers belong on the preview. Initialize
 * clears existing overlays and stores the handles for five new ones. SetupCaptureArea relies on
 * those handles, which stay null until Initialize runs and again after Clear. ShowSegments and
 * ClearSegments do nothing.
 */
using System.Drawing;
using System.Text;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Properties;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Models;
using CyvaTro.Libraries.Suprema.Sdk;
using RsSdk;

namespace CyvaTro.Libraries.Suprema.Services;

public class Overlays(SupremaSdk suprema) : IOverlays
{
    private int? _fourSlapOverlay;
    private int? _thumbOverlay;
    private int? _bothThumbsOverlay;
    private int? _leftThumbTextOverlay;
    private int? _rightThumbTextOverlay;

    /// <summary>
    /// Scales the base 48-point thumb labels. It is read only in Initialize, so a change takes
    /// effect on the next Initialize.
    /// </summary>
    public double FontScale { get; set; } = 1;

    public void Initialize(SizeF size)
    {
        suprema.RemoveAllOverlay();

        // In the ABGR layout, 0x00FF00 sets only the green byte.
        ulong green = 0x00FF00; // ABGR

        // This box spans the full width and the lower two thirds of the area, so a 900x600 preview
        // gives y=200 and a height of 400.
        _fourSlapOverlay = CreateOverlay(0, size.Height / 3d, size.Width, size.Height * 2d / 3d, green);
        // The thumb box sits near the centre: W/5.33 is about 0.1876W and W/1.6 is 0.625W, which
        // leaves about 0.19W on each side.
        _thumbOverlay = CreateOverlay(size.Width / 5.33, 0, size.Width / 1.6, size.Height, green);
        _bothThumbsOverlay = CreateBothThumbOverlay(size.Width, size.Height, green);
        // Each label is placed 120 pixels left of the centre of its half at y=20, with color 0.
        // The font size is truncated, so a FontScale of 1.5 gives 72.
        _leftThumbTextOverlay = CreateTextOverlay(size.Width / 4 - 120, 20d, FingerNames.LeftThumb, 0, (int)(48 * FontScale));
        _rightThumbTextOverlay = CreateTextOverlay(size.Width * 3 / 4 - 120, 20d, FingerNames.RightThumb, 0, (int)(48 * FontScale));
    }

    public void Clear()
    {
        suprema.RemoveAllOverlay();

        _fourSlapOverlay = null;
        _thumbOverlay = null;
        _bothThumbsOverlay = null;
        _leftThumbTextOverlay = null;
        _rightThumbTextOverlay = null;
    }

    private static RSPoint MakePoint(double x, double y) => new() { x = (int)x, y = (int)y };

    private static byte[] MakeFixedBuffer(string value, int size)
    {
        var buffer = new byte[size];
        var bytes = Encoding.ASCII.GetBytes(value);
        // The copy keeps at least the last byte zero, so the fixed buffer stays null-terminated
        // and longer text is cut to size-1 bytes.
        var length = Math.Min(bytes.Length, size - 1);
        Array.Copy(bytes, buffer, length);

        return buffer;
    }

    private int CreateOverlay(double x, double y, double width, double height, ulong color, int thickness = 3)
    {
        RSOverlayQuadrangle r = new()
        {
            color = color,
            width = thickness,
            pos = new RSPoint[4]
        };

        r.pos[0] = MakePoint(x, y);
        // The right and bottom edges are pulled in by twice the thickness, so a 3-pixel box of
        // width 900 starting at x ends at x+894.
        r.pos[1] = MakePoint(x + width - r.width * 2, y);
        r.pos[2] = MakePoint(x + width - r.width * 2, y + height - r.width * 2);
        r.pos[3] = MakePoint(x, y + height - r.width * 2);

        suprema.AddOverlayQuadrangle(r, out var handle);

        return handle;
    }

    private int CreateBothThumbOverlay(double width, double height, ulong color, int thickness = 3)
    {
        RSOverlayLine r = new()
        {
            color = color,
            width = thickness,
            startPos = MakePoint(width / 2, 0),
            endPos = MakePoint(width / 2, height)
        };

        suprema.AddOverlayLine(r, out var handle);

        return handle;
    }

    private int CreateTextOverlay(double x, double y, string text, ulong color, int fontSize)
    {
        RSOverlayText r = new()
        {
            pos = MakePoint(x, y),
            color = color,
            text = MakeFixedBuffer(text, 128),
            fontSize = fontSize,
            fontName = MakeFixedBuffer("Arial", 32)
        };

        suprema.AddOverlayText(r, out var handle);

        return handle;
    }

    public void SetupCaptureArea(FingerPosition position, CaptureProfile captureProfile)
    {
        // Everything is hidden first, so only the guides for the new position end up visible.
        suprema.ShowOverlay(_fourSlapOverlay, false);
        suprema.ShowOverlay(_thumbOverlay, false);
        suprema.ShowOverlay(_bothThumbsOverlay, false);
        suprema.ShowOverlay(_leftThumbTextOverlay, false);
        suprema.ShowOverlay(_rightThumbTextOverlay, false);

        switch (position)
        {
            case FingerPosition.LeftThumb:
            case FingerPosition.RightThumb:
                suprema.ShowOverlay(_thumbOverlay, true);
                break;
            case FingerPosition.PlainBothThumbs:
                suprema.ShowOverlay(_bothThumbsOverlay, true);
                suprema.ShowOverlay(_leftThumbTextOverlay, true);
                suprema.ShowOverlay(_rightThumbTextOverlay, true);
                break;
            // An unknown position shows the single-thumb box, just as one thumb does.
            case FingerPosition.Unknown:
                suprema.ShowOverlay(_thumbOverlay, true);
                break;
        }
    }

    public void ShowSegments(IEnumerable<Quadrangle> quadrangles)
    {
    }

    public void ClearSegments()
    {
    }
}
