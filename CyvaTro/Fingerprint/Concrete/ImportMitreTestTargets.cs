namespace CyvaTro.Fingerprint.Concrete;

/// <summary>
/// "Import Mitre Test Targets": reads the scanned MITRE test targets from an image file like a card.
/// </summary>
internal class ImportMitreTestTargets : ImportFingerprintImage
{
    /// <summary>
    /// Uses the FD258 layout and makes CanExecute require MITRE mode.
    /// </summary>
    protected override bool IsMitreTest => true;
}
