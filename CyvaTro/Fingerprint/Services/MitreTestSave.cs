/*
 * Exports MitreTestSave to MEF as the IMitreTest implementation that receives fingerprint capture
 * events.
 */
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Models;
using System.ComponentModel.Composition;

namespace CyvaTro.Fingerprint.Services;

[Export(typeof(IMitreTest))]
public class MitreTestSave : IMitreTest
{
    public void Save(FingerprintCaptureEventArgs imageCaptured)
    {

    }
}
