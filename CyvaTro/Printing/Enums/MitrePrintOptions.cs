/*
 * Mitre print modes; MitrePrint sends Aloi and Wu to the EFT service.
 */
namespace CyvaTro.Printing.Enums;
public enum MitrePrintOptions
{
    Aloi,
    Wu,
    TestTarget,
    Calibrate
}
