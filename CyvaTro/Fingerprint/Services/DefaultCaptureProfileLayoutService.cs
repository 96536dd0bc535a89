/*
 * Works out where each finger position, and optionally each signature, sits on an output image,
 * and returns the results as Bounds in a dictionary keyed by object. GetDefaultLayout stacks the
 * profile's DefaultRowLayout rows and sizes each entry from GetDefaultPositionSize. GetCardLayout
 * instead reads FingerprintField and SignatureField placements from a card UserControl and scales
 * them to the target dpi. Every profile here comes from the injected ICaptureProfileFactory with
 * the two-finger flag set to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.CaptureProfiles;
using CyvaTro.Helpers;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Controls;
using CyvaTro.UI.Model;
using CyvaTro.UI.Helpers;
using CyvaTro.UI.Services;
using CyvaTro.ImageProcessing.Utilities;

namespace CyvaTro.Fingerprint.Services
{
    public class DefaultCaptureProfileLayoutService : IDefaultCaptureProfileLayoutService
    {
        #region Constructor

        protected readonly ICaptureProfileFactory _captureProfileFactory;

        [ImportingConstructor]
        public DefaultCaptureProfileLayoutService(
            ICaptureProfileFactory captureProfileFactory)
        {
            _captureProfileFactory = captureProfileFactory;

        }

        #endregion

        #region IDefaultCaptureProfileLayoutService Implementation

        public Dictionary<object, Bounds> GetDefaultLayout(CaptureProfile profile, Size size, double dpi)
        {
            ICaptureProfile captureProfile = _captureProfileFactory.Create(profile, false);

            // Fixed vertical gap between rows, in the same units as the default sizes.
            double spacingHeight = 60;
            Dictionary<object, Bounds> layout = new Dictionary<object, Bounds>();

            int rowCount = captureProfile.DefaultRowLayout.Length;
            // The total height is each row's tallest entry plus one gap between each pair of rows.
            // For example, rows whose tallest entries are 1000 and 750 give 1000 + 750 + 60 =
            // 1810. Max throws on an empty row, so every row needs at least one position.
            double totalHeight = captureProfile.DefaultRowLayout.Sum(a => a.Max(b => GetDefaultPositionSize(b, profile).Height)) +
                                 ((rowCount - 1) * spacingHeight);

            int rowFingerCount = 0;
            double rowWidth = 0;
            double rowMaxHeight = 0;

            double widthFactor = 0, defaultWidth = 0, actualWidth = 0, actualLeft = 0;
            // Centers the stack vertically: a 2000-high image with 1810 of content starts the
            // first row at 95. Content taller than the image gives a negative start.
            double top = (size.Height - totalHeight) / 2;
            double left = 0;
            for (int i = 0; i < rowCount; i++)
            {
                rowFingerCount = captureProfile.DefaultRowLayout[i].Count();
                rowWidth = captureProfile.DefaultRowLayout[i].Sum(x => GetDefaultPositionSize(x, profile).Width);
                rowMaxHeight = captureProfile.DefaultRowLayout[i].Max(x => GetDefaultPositionSize(x, profile).Height);

                left = 0;
                for (int j = 0; j < rowFingerCount; j++)
                {
                    Size fingerSize = GetDefaultPositionSize(captureProfile.DefaultRowLayout[i][j], profile);
                    // Each entry gets a horizontal slot in proportion to its default width, is
                    // capped at that width and is centered in the slot. A lone 1600-wide entry on
                    // a 2000-wide image gets a 2000 slot, width 1600 and offset 200. Two 800-wide
                    // entries on a 1000-wide image get 500 each with no offset.
                    widthFactor = (fingerSize.Width / rowWidth);
                    defaultWidth = (widthFactor * size.Width);
                    actualWidth = Math.Min(fingerSize.Width, (widthFactor * size.Width));
                    actualLeft = (defaultWidth - actualWidth) / 2;

                    // Height is capped at an equal share of the image height per row. Add throws
                    // if a position appears twice in the layout.
                    layout.Add(captureProfile.DefaultRowLayout[i][j], new Bounds(left + actualLeft, top, actualWidth, Math.Min(fingerSize.Height, size.Height / rowCount)));
                    left += defaultWidth;
                }
                // Rows advance by their tallest default height, not by the capped height used for
                // the bounds.
                top = top + rowMaxHeight + spacingHeight;
            }

            return layout;
        }

        public Dictionary<object, Bounds> GetCardLayout(ICardLayout layout, CaptureProfile profile, Size size, double dpi, bool isSignatureRequired)
        {
            // Only a UserControl can be measured here; any other layout yields an empty
            // dictionary.
            if (layout is UserControl control)
            {
                // Use the desired size to determine how big of an image will be created
                // Lets attempt to size the control to the desired size
                control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                // Arranging at the desired size lays out the child fields before their canvas
                // positions and sizes are read.
                control.Arrange(new Rect(0, 0, control.DesiredSize.Width, control.DesiredSize.Height));

                DpiScale dpiScale = VisualTreeHelper.GetDpi(control);
                // Converts control units at the display's dpi to pixels at the target dpi. For
                // example, a target of 500 on a 96 dpi display scales by about 5.21.
                double scaleFactor = dpi / dpiScale.PixelsPerInchX;

                Dictionary<object, Bounds> fieldBounds = new Dictionary<object, Bounds>();
                Rect layoutBounds = new Rect(0, 0, size.Width, size.Height);

                foreach (FingerprintField fingerprintField in VisualHelpers.FindVisualChildren<FingerprintField>((DependencyObject)control.Content))
                {
                    // Canvas.GetLeft and GetTop return NaN when unset, and NaN is treated as 0
                    // below.
                    double left = Canvas.GetLeft(fingerprintField);
                    double top = Canvas.GetTop(fingerprintField);

                    // Intersecting with the target rectangle clips each field to the image area.
                    Rect intersect = Rect.Intersect(layoutBounds, new Rect(
                        (double.IsNaN(left) ? 0 : left) * scaleFactor, (double.IsNaN(top) ? 0 : top) * scaleFactor,
                        fingerprintField.Width * scaleFactor, fingerprintField.Height * scaleFactor));

                    Size defaultSize = GetDefaultPositionSize(fingerprintField.FingerPosition, profile);
                    // Scales the default size from ResolutionUtility.Dpi500 to the target dpi, so
                    // a target at half of Dpi500 turns a 1600 default width into 800. These maxima
                    // cap the field's width and height.
                    double maxWidth = (defaultSize.Width * dpi / ResolutionUtility.Dpi500).RoundDown(4);
                    double maxHeight = (defaultSize.Height * dpi / ResolutionUtility.Dpi500).RoundDown(4);

                    // Two fields with the same FingerPosition make Add throw.
                    fieldBounds.Add(fingerprintField.FingerPosition, new Bounds()
                    {
                        X = intersect.X,
                        Y = intersect.Y,
                        Width = Math.Min(intersect.Width, maxWidth).RoundDown(4),
                        Height = Math.Min(intersect.Height, maxHeight).RoundDown(4),
                        MaxWidth = maxWidth,
                        MaxHeight = maxHeight
                    });
                }

                if (isSignatureRequired)
                {
                    // Signature bounds are keyed by SignatureType. Their sizes are rounded up
                    // before clipping and are not capped by any default size.
                    foreach (SignatureField fingerprintField in VisualHelpers.FindVisualChildren<SignatureField>((DependencyObject)control.Content))
                    {
                        double left = Canvas.GetLeft(fingerprintField);
                        double top = Canvas.GetTop(fingerprintField);

                        Rect intersect = Rect.Intersect(layoutBounds, new Rect(
                            (double.IsNaN(left) ? 0 : left) * scaleFactor, (double.IsNaN(top) ? 0 : top) * scaleFactor,
                            (fingerprintField.Width * scaleFactor).RoundUp(4), (fingerprintField.Height * scaleFactor).RoundUp(4)));

                        fieldBounds.Add(fingerprintField.SignatureType, new Bounds()
                        {
                            X = intersect.X,
                            Y = intersect.Y,
                            Width = intersect.Width,
                            Height = intersect.Height
                        });
                    }
                }

                return fieldBounds;
            }
            return new Dictionary<object, Bounds>();
        }

        public Point GetDefaultPositionLocation(FingerPosition position, CaptureProfile profile, Size imageSize)
        {
            // Returns default(Point), the origin, for any input; the created profile has no effect
            // on the result.
            _captureProfileFactory.Create(profile, false);

            return default(Point);
        }

        public Size GetDefaultPositionSize(FingerPosition position, CaptureProfile profile)
        {
            // The checks run in order and the first match wins. A position matching none of them
            // gets an empty 0 x 0 size.
            if (position.IsRolled())
            {
                return new Size(800, 750);
            }

            if (position.IsFourFingerFlat() || position == FingerPosition.PlainBothThumbs)
            {
                // Slaps in the two Type14Slaps profiles use a 1000 height; other profiles use
                // 1500.
                switch (profile)
                {
                    case CaptureProfile.Type14Slaps:
                    case CaptureProfile.Type14SlapsBothThumbs:
                        return new Size(1600, 1000);
                    default:
                        return new Size(1600, 1500);
                }
            }

            if (position.IsFlatThumb() || position == FingerPosition.BioConsent)
            {
                return new Size(500, 1000);
            }

            return new Size();
        }

        public FingerPosition[] GetProfileFingers(CaptureProfile profile)
        {
            return _captureProfileFactory.Create(profile, false).FingerPositions;
        }

        #endregion

    }
}
