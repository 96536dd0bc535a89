using CyvaTro.Efts;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Services;

/// <summary>Submits the completed EFTS file.</summary>
[InheritedExport]
public interface ISubmissionService
{
    /// <summary>Submits the capture session's EFTS file and returns the response values.</summary>
    Task<string[]> SubmitEFTS(EftsFile eftsFile);
}
