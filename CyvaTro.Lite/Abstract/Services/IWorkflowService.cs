using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Lite.Abstract.Core;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Services;

/// <summary>Builds the applicant-capture workflow based on a pre-enrollment data summary.</summary>
[InheritedExport]
public interface IWorkflowService
{
    /// <summary>Builds the applicant-capture workflow for the given pre-enrollment data summary.</summary>
    IWorkflow GetWorkflow(PreEnrollmentDataSummary data);
}
