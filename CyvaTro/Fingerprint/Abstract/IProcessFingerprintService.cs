/*
 * MEF-exported contract that takes a finger position, raw bytes, pixel size, dpi and a save flag
 * for a non-live scan, and returns a list of CaptureError. Initialize takes no arguments.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Models;
using System.Collections.Generic;
using System.Drawing;

namespace CyvaTro.Fingerprint.Abstract
{
    [InheritedExport]
    public interface IProcessFingerprintService
    {
        void Initialize();
        List<CaptureError> ProcessNonLiveScan(FingerPosition position, byte[] bytes, Size size, double dpi, bool save);
    }
}
