using System.ComponentModel.Composition;
using CyvaTro.Fingerprint.Abstract;


namespace CyvaTro.Fingerprint.Factory
{
  // ReSharper disable once ClassNeverInstantiated.Local
#if WINDOWS
  [Export(typeof(FingercyvaTroner))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  [ExportMetadata("Name", null)]
#endif
  public class FingerprintNull : FingercyvaTronerWindowHost
  {
    public override bool PartialInitialize()
    {
      return Initialize();
    }

    public override bool Initialize()
    {
      return false;
    }

    public override void StartCapture()
    {
    }

    public override void AbortCapture()
    {
    }

    public override void CloseAllDevices()
    {
    }

    public override void Calibrate()
    {
    }
    public override string Make => "CyvaTro";
    public override string Model => "Enrollment";
    public override string SerialNo => default;
    public override string Version => "v1.0";
    public override bool CanCapture => false;
    public override bool IsConnected => false;
    public override string GetLicenseKey() => null;
  }
}
