namespace CyvaTro.Fingerprint.Concrete;

/// <summary>
/// "Scan Mitre Test Targets": scans the printed MITRE test targets like a card.
/// </summary>
internal class ScanMitreTestTargets : ScanFingerprintCardFlatbed
{
    /// <summary>
    /// Uses the FD258 layout and makes CanExecute require MITRE mode.
    /// </summary>
    protected override bool IsMitreTest => true;
}
