/*
 * Crops a captured fingerprint image to a fixed window sized by finger position and capture
 * profile, placed around the union of its segment rectangles. TrimImageData picks the target width
 * and height. TrimFingerprint computes the window, copies the rows and writes the new size back
 * through the ref parameter, which ProcessNonLiveScan compares with the old size to decide whether
 * to segment again.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Segmentation.Abstract;

namespace CyvaTro.Fingerprint.Services;

[Export(typeof(ITrimFingerprint))]
public class TrimFingerprints : ITrimFingerprint
{
    /// <summary>
    /// Targets in pixels: rolled 800x750; four-finger or both-thumbs slaps 1600x1000 for the Type14
    /// slap profiles and 1600x1500 otherwise; flat thumbs and BioConsent 500x1000. Any other
    /// position is returned unchanged.
    /// </summary>
    public byte[] TrimImageData(FingerPosition fingerPosition, CaptureProfile captureProfile, byte[] imageData, ref Size imageSize, FingerprintSegment[] fingerprintSegments)
    {
        if (fingerPosition.IsRolled())
        {
            return TrimFingerprint(imageData, ref imageSize, fingerprintSegments, 800, 750);
        }

        if (fingerPosition.IsFourFingerFlat() || fingerPosition == FingerPosition.PlainBothThumbs)
        {
            switch (captureProfile)
            {
                case CaptureProfile.Type14Slaps:
                case CaptureProfile.Type14SlapsBothThumbs:
                    return TrimFingerprint(imageData, ref imageSize, fingerprintSegments, 1600, 1000);
                default:
                    return TrimFingerprint(imageData, ref imageSize, fingerprintSegments, 1600, 1500);
            }
        }

        if (fingerPosition.IsFlatThumb() || fingerPosition == FingerPosition.BioConsent)
        {
            return TrimFingerprint(imageData, ref imageSize, fingerprintSegments, 500, 1000);
        }

        return imageData;
    }

    /// <summary>
    /// Treats the image as one byte per pixel in rows of size.Width; with no segments the input is
    /// returned and size is untouched.
    /// </summary>
    protected static byte[] TrimFingerprint(byte[] rawImage, ref Size size, FingerprintSegment[]? fingerprintSegments, int slapWidth, int slapHeight)
    {
        // image should have already been segmented

        if (fingerprintSegments == null || fingerprintSegments.Length == 0)
            return rawImage;

        // Clamping the target to the image keeps the window inside it, so an image smaller in both
        // dimensions comes back at the same size and the caller skips re-segmentation.
        if (slapWidth > size.Width)
        {
            slapWidth = size.Width;
        }

        if (slapHeight > size.Height)
        {
            slapHeight = size.Height;
        }

        var box = fingerprintSegments[0].Rectangle;

        foreach (var print in fingerprintSegments)
        {
            box = Rectangle.Union(box, print.Rectangle);
        }

        // check height
        if (box.Height > slapHeight) // too tall, trim it to desired size
        {
            // A box taller than the target keeps its top edge and loses the bottom.
            box.Height = slapHeight;
        }
        else // adjust so we get a center box
        {
            // Spare height is split around the prints: Y 300, height 600 and target 1000 give
            // space 400, so Y becomes 100 and height 1000.
            var space = slapHeight - box.Height;
            box.Y = System.Math.Max(0, box.Y - space / 2);
            box.Height = slapHeight;
        }
        if (box.Y + box.Height > size.Height)
            box.Y = size.Height - box.Height;

        // check width.
        var spaceX = slapWidth - box.Width;
        // Width is always centred. A wider box gives a negative spaceX, so width 1800 against 1600
        // moves X right by 100 and crops evenly from both sides.
        box.X = System.Math.Max(0, box.X - spaceX / 2);
        box.Width = slapWidth;
        // Shifting back left keeps the window inside each row.
        if (box.X + box.Width > size.Width)
            box.X = size.Width - box.Width;


        // copy the trimmed image to the stream

        var trimmedImage = new byte[slapWidth * slapHeight];

        if (box.Y < 0)
            box.Y = 0;

        for (var i = 0; i < slapHeight; i++)
        {
            // Each target row starts at (box.Y + i) * size.Width + box.X in the source.
            System.Buffer.BlockCopy(rawImage, (box.Y + i) * size.Width + box.X, trimmedImage, i * slapWidth, slapWidth);
        }

        // Updating the ref size reports the cropped dimensions to the caller.
        size.Height = slapHeight;
        size.Width = slapWidth;


        return trimmedImage;
    }
}
