using System.Threading.Tasks;
using CyvaTro.Database.Entities;

namespace CyvaTro.Presentation.Abstract
{
  /// <summary>
  /// Exports enrollment transactions and returns a string result; CanExport decides which tot, ori
  /// and dai combinations this station handles.
  /// </summary>
  public interface IExportService
  {
    /// <summary>
    /// Checks to see if this station can export the given transaction typically based on location, i.e. this
    /// station can export an EBTS applicant file.
    /// </summary>
    /// <param name="tot">Type of Transaction</param>
    /// <param name="ori">Originating Agency Identifier</param>
    /// <param name="dai">Destination Agency Identifier</param>
    /// <returns></returns>
    bool CanExport(string tot, string ori, string dai);

    /// <summary>
    /// Sends the files to status to completed
    /// </summary>
    /// <param name="transactions"></param>
    /// <returns></returns>
    Task<string> ExportAsync(Enrollment[] transactions);
  }
}
