/*
 * Tests the image steps on their own: trimming slaps and rolls around their segments, the
 * SourceAFIS sequence check on synthetic ridge images, and the Emgu CV based enhance and sharpen
 * helpers. Each test builds its pixels by hand, so the expected positions and levels can be worked
 * out from the input.
 */
using System.Drawing;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Checks.Sequence.SourceAFIS.Services;
using CyvaTro.Fingerprint.Services;
using CyvaTro.ImageProcessing.Services;
using Emgu.CV;
using Emgu.CV.Structure;
using Xunit;

namespace CyvaTro.Tests.Fingerprint;

public class ImageJobTests
{
    /// <summary>
    /// Stripes centred on 128 with an amplitude of 100, curved by the quadratic term; the period
    /// defaults to 9 pixels.
    /// </summary>
    private static byte[] Ridges(int width, int height, double angle, double period = 9)
    {
        var pixels = new byte[width * height];
        double c = Math.Cos(angle), s = Math.Sin(angle);
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
                pixels[y * width + x] = (byte)(128 + 100 * Math.Sin(2 * Math.PI * (x * c + y * s + 0.002 * (x * x + y * y)) / period));
        return pixels;
    }

    [Fact]
    public void TrimImageData_CentresTheSlapOnItsSegments()
    {
        var size = new Size(2000, 1600);
        var image = new byte[size.Width * size.Height];
        image[1100 * size.Width + 1000] = 7; // a pixel inside the segments
        var segments = new[]
        {
            new FingerprintSegment { Position = FingerPosition.RightIndex, Rectangle = new Rectangle(800, 900, 200, 300) },
            new FingerprintSegment { Position = FingerPosition.RightMiddle, Rectangle = new Rectangle(1000, 900, 200, 300) },
        };

        // Size is passed by ref and comes back as the trimmed size, which the index arithmetic
        // below uses as the row width.
        var trimmed = new TrimFingerprints().TrimImageData(FingerPosition.PlainRightFour, CaptureProfile.Type14Slaps, image, ref size, segments);

        Assert.Equal(new Size(1600, 1000), size);
        // union box (800,900,400,300) grown to 1600x1000 around its centre: x 200, y 550
        Assert.Equal(7, trimmed[(1100 - 550) * 1600 + (1000 - 200)]);
    }

    [Fact]
    public void TrimImageData_KeepsTheWindowInsideTheImageAndLeavesOtherPrintsAlone()
    {
        var size = new Size(900, 800);
        var image = new byte[size.Width * size.Height];
        image[799 * size.Width + 899] = 9;
        var segments = new[] { new FingerprintSegment { Position = FingerPosition.RightThumb, Rectangle = new Rectangle(700, 600, 200, 200) } };

        // The thumb segment sits in the bottom-right corner, centred at (800, 700). An 800 by 750
        // window around that centre would run past the 900 by 800 image, so it is expected to
        // shift to start at (100, 50). The corner pixel (899, 799) then lands at (799, 749).
        var trimmed = new TrimFingerprints().TrimImageData(FingerPosition.RightThumb, CaptureProfile.Type14, image, ref size, segments);
        Assert.Equal(new Size(800, 750), size);
        Assert.Equal(9, trimmed[749 * 800 + 799]);

        var palmSize = new Size(10, 10);
        var palm = new byte[100];
        // A palm position is returned as the very same array, not a copy.
        Assert.Same(palm, new TrimFingerprints().TrimImageData(FingerPosition.RightFullPalm, CaptureProfile.Type14, palm, ref palmSize, segments));
        // no finger found, and the operator accepted it
        Assert.Same(palm, new TrimFingerprints().TrimImageData(FingerPosition.RightThumb, CaptureProfile.Type14, palm, ref palmSize, []));
    }

    [Fact]
    public void SequenceCheck_FindsARollAlreadyCapturedAsAnotherFinger()
    {
        var size = new Size(320, 320);
        var index = Ridges(size.Width, size.Height, 0.3);
        var other = Ridges(size.Width, size.Height, 1.6, 13);
        var check = new SourceAfisSequenceCheck();
        check.Initialize();
        check.SetImage(FingerPosition.RightIndex, index, size, 500);

        // The index roll is stored first; the same pixels given as the middle finger make
        // CheckSequence return false, while a pattern with another angle and period returns true.
        check.SetImage(FingerPosition.RightMiddle, index, size, 500);
        Assert.False(check.CheckSequence(FingerPosition.RightMiddle));

        check.SetImage(FingerPosition.RightMiddle, other, size, 500);
        Assert.True(check.CheckSequence(FingerPosition.RightMiddle));
    }

    [Fact]
    public void SequenceCheck_MatchesARollAgainstItsSlapSegment()
    {
        var slapSize = new Size(800, 400);
        var slap = Ridges(slapSize.Width, slapSize.Height, 0.3);
        var window = new Rectangle(100, 40, 300, 320);
        // The roll is cut row by row from the slap at the segment's window, so it matches that
        // segment pixel for pixel.
        var roll = new byte[window.Width * window.Height];
        for (int y = 0; y < window.Height; y++)
            Array.Copy(slap, (window.Y + y) * slapSize.Width + window.X, roll, y * window.Width, window.Width);
        var check = new SourceAfisSequenceCheck();
        check.Initialize();
        check.SetImage(FingerPosition.PlainRightFour, slap, slapSize, 500,
            [new FingerprintSegment { Position = FingerPosition.RightIndex, Rectangle = window }]);

        check.SetImage(FingerPosition.RightIndex, roll, window.Size, 500);
        // The index roll matches its slap segment; the ring finger has neither a roll nor a
        // segment, and the check is expected to return false for it.
        Assert.True(check.CheckSlapsVsRolls(FingerPosition.RightIndex));
        Assert.False(check.CheckSlapsVsRolls(FingerPosition.RightRing));
    }

    [Fact]
    public void Enhance_StretchesTheGreyLevelsBetweenTheClippedLevels()
    {
        using var image = new Image<Gray, byte>(new Size(100, 20));
        var pixels = new byte[2000];
        for (int i = 0; i < pixels.Length; i++)
            pixels[i] = (byte)(100 + i % 100 / 2); // 100..149
        image.Bytes = pixels;

        // Enhance returns a new image that is disposed apart from the source.
        using var enhanced = BlackWhitePrintService.Enhance(image);

        // levels 100..149 widened by 10 each side (90..159) and stretched to 0..255
        Assert.Equal(36, enhanced.Bytes.Min());
        Assert.Equal(218, enhanced.Bytes.Max());
        Assert.Equal(pixels, image.Bytes); // the source is left as it was
    }

    [Fact]
    public void Sharpen_AndSubRects_WorkOnTheSharedPixels()
    {
        // The single 90 sits at column 1, row 1, index 5; index 4 is its left neighbour, and index
        // 3 is the top-right corner, two columns away.
        using var image = new Image<Gray, byte>(4, 3) { Bytes = [10, 10, 10, 10, 10, 90, 10, 10, 10, 10, 10, 10] };
        using (var part = image.GetSubRect(new Rectangle(1, 1, 2, 1)))
        {
            // The sub-rectangle starts at the peak and shares the parent's pixels.
            Assert.Equal(new byte[] { 90, 10 }, part.Bytes);
        }

        // Sharpen changes the image passed in, in place.
        CyvaTro.ImageProcessing.Extensions.ImageExtension.Sharpen(image);

        // 8-bit Laplacian saturates at 0: the peak keeps its level, its dark neighbours go to black
        Assert.Equal(90, image.Bytes[5]);
        Assert.Equal(0, image.Bytes[4]);
        Assert.Equal(10, image.Bytes[3]);
    }
}
