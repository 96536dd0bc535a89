/*
 * Picks a crop rectangle of targetSize inside an image. It takes the bounding box of all
 * fingerprint segments, grows or shrinks it around its middle to the target size, and slides it
 * back inside the image edges. With no segments it returns a target-size rectangle at the origin.
 * The size is checked only by Debug.Assert.
 */
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Printing.CardPrinting.Services;

public static class RegionOfInterest
{
    public static Rectangle Determine(FingerprintSegment[] segments, Size imageSize, Size targetSize)
    {
        if(segments.Length == 0) return new(0, 0, targetSize.Width, targetSize.Height);

        var region = segments.First().Rectangle;

        foreach(var segment in segments) region = Rectangle.Union(region, segment.Rectangle);

        // Width is rounded up to a multiple of 4; e.g. 101 becomes 104.
        region = new(region.X, region.Y, (region.Width + 3) / 4 * 4, region.Height);

        // horizontal extend
        var difference = targetSize.Width - region.Width;
        // Half the difference, by integer division, moves X, so the box stays about centred; e.g.
        // going from width 104 to 200 moves X left by 48.
        region.X -= difference / 2;
        region.Width += difference;

        if(region.X < 0)
        {
            region.X = 0;
        }

        // Right overhang is removed by moving left rather than shrinking, so the width is kept.
        if(region.Right > imageSize.Width)
        {
            var adjust = region.Right - imageSize.Width;
            region.X -= adjust;
        }

        // vertical extend
        difference = targetSize.Height - region.Height;
        region.Y -= difference / 2;
        region.Height += difference;

        if(region.Y < 0)
        {
            region.Y = 0;
        }

        if(region.Bottom > imageSize.Height)
        {
            var adjust = region.Bottom - imageSize.Height;
            region.Y -= adjust;
        }

        // Any part still outside the image is trimmed off, which happens when the target is larger
        // than the image.
        region.Intersect(new(0, 0, imageSize.Width, imageSize.Height));

        // Width is rounded down to a multiple of 4.
        region.Width = (region.Width / 4) * 4;

        Debug.Assert(region.Width == targetSize.Width && region.Height == targetSize.Height);

        return region;
    }
}
