using CyvaTro.Contracts.Models.Appointment;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Services;

/// <summary>Populates the shared EFTS file from a pre-enrollment summary.</summary>
[InheritedExport]
public interface IEftsService
{
    /// <summary>Populates the EFTS file from the given pre-enrollment data summary.</summary>
    void PopulateEftsFile(PreEnrollmentDataSummary preEnrollmentDataSummary);
}
