/*
 * Fills a fingerprint field with its annotation text and a fingerprint image obtained from the
 * injected fingerprint service. Background-only printing blanks the annotation and draws no image.
 * The image is skipped when the EFTS file has no print for the source position, or the finger's
 * annotation type is set and is not Printable. Otherwise the image is requested at a pixel size
 * equal to the field's on-screen size at 500 pixels per inch.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Printing.CardPrinting.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;
using Size=System.Drawing.Size;

namespace CyvaTro.Printing.CardPrinting.PrintFeatures;

public class FingerprintFeature : Abstract.PrintFeature
{
    private readonly IFingerprintService _fingerprintService;

    [ImportingConstructor]
    public FingerprintFeature(IFingerprintService fingerprintService) => _fingerprintService = fingerprintService;

    public override bool IsFeature(UIElement uiElement, PrintingOptions printingOptions) => uiElement is FingerprintField;

    public override void Print(EftsFile efts, UIElement uiElement, PrintingOptions printingOptions)
    {
        if(uiElement is not FingerprintField fingerprintField) return;

        Clear(fingerprintField);

        if(printingOptions.PrintBackgroundOnly)
        {
            fingerprintField.Annotation.Text = string.Empty;
            return;
        }

        fingerprintField.Annotation.Text = _fingerprintService.GetAnnotationDescription(efts, fingerprintField.FingerPosition);

        // Slap-sourced fields check for the slap capture from GetSlapTargetBothThumbs instead of
        // the single finger, while the annotation lookups still use the field's own position.
        var fp = fingerprintField.GetFromSlaps ? fingerprintField.FingerPosition.GetSlapTargetBothThumbs() : fingerprintField.FingerPosition;

        var annotationType = efts.Annotations.GetAmpAnnotationType(fingerprintField.FingerPosition);

        if(!efts.Fingerprints.Exists(fp) || (annotationType != null && annotationType != AnnotationType.Printable)) return;

        // WPF units are 1/96 inch, so pixels = units / 96 * 500; e.g. 192 units become 1000
        // pixels, and halves round away from zero.
        var imageSize = new Size
        {
            Height = (int)Math.Round(fingerprintField.ActualHeight / 96 * 500, MidpointRounding.AwayFromZero),
            Width = (int)Math.Round(fingerprintField.ActualWidth / 96 * 500, MidpointRounding.AwayFromZero)
        };
        
        // Width is rounded to the nearest multiple of 4: 1001 becomes 1000, and 1002 and 1003
        // become 1004.
        imageSize.Width = (imageSize.Width + 2) / 4 * 4;

        var image = _fingerprintService.GetFingerprintImage(efts, CardPrintSettings, printingOptions, fingerprintField.FingerPosition, imageSize, fingerprintField.GetFromSlaps);

        // A test print replaces the annotation with SAMPLE after the image has been fetched.
        if(printingOptions.PrintTest) fingerprintField.Annotation.Text = "SAMPLE";

        RenderOptions.SetBitmapScalingMode(fingerprintField, BitmapScalingMode.HighQuality);
        
        fingerprintField.Image.Source = image;
        fingerprintField.Image.Stretch = fingerprintField.Stretch;
    }
}
