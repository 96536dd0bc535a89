/*
 * Contract for placing the parts of a capture profile on a page or image. It returns bounds keyed
 * by object, a point and size for each finger position, and the profile's fingers. Because of
 * InheritedExport, MEF exports every implementing class under this interface.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using CyvaTro.Efts.Enums;
using CyvaTro.Printing.Abstract;
using CyvaTro.UI.Model;

namespace CyvaTro.Fingerprint.Abstract
{
    [InheritedExport]
    public interface IDefaultCaptureProfileLayoutService
    {
        Dictionary<object, Bounds> GetDefaultLayout(CaptureProfile profile, Size size, double dpi);
        Dictionary<object, Bounds> GetCardLayout(ICardLayout layout, CaptureProfile profile, Size size, double dpi, bool isSignatureRequired);
        Point GetDefaultPositionLocation(FingerPosition position, CaptureProfile profile, Size imageSize);
        Size GetDefaultPositionSize(FingerPosition position, CaptureProfile profile);
        FingerPosition[] GetProfileFingers(CaptureProfile profile);
    }
}
