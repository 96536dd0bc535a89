/*
 * Contract for overlay state: Initialize takes a SizeF, a capture area is set for each finger and
 * profile, segment quadrangles are shown or cleared, and the font scale is settable.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Models;
using System.Collections.Generic;
using System.Drawing;

namespace CyvaTro.Fingerprint.Abstract
{
    public interface IOverlays
    {
        double FontScale { get; set; }
        void Initialize(SizeF size);
        void Clear();
        void SetupCaptureArea(FingerPosition position, CaptureProfile captureProfile);
        void ShowSegments(IEnumerable<Quadrangle> quadrangles);
        void ClearSegments();
    }
}
