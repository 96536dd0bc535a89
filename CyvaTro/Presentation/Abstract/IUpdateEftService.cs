using CyvaTro.DriversLicense.AAMVA;

namespace CyvaTro.Presentation.Abstract {

  /// <summary>
  /// Interface to update the efts file upon scan and OCR of the Driver's License
  /// </summary>
  public interface IUpdateEftService {
    /// <summary>
    /// Applies a parsed AAMVA identification card to the EFTS file.
    /// </summary>
    void UpdateEftFile(IdentificationCard identificationCard);
  }
}
