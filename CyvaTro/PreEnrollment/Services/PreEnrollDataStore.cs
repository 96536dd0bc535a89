using System.ComponentModel.Composition;
using System.Text.Json.Nodes;
using CyvaTro.Abstract;
using CyvaTro.Contracts.Models.Appointment;

namespace CyvaTro.PreEnrollment.Services;

/// <summary>
/// The pre-enrollment data of the enrollment in progress (exported through IPreEnrollDataStore's InheritedExport),
/// shared by the QR code import, the scheduling enrollment type and its submit.
/// </summary>
[PartCreationPolicy(CreationPolicy.Shared)]
public class PreEnrollDataStore : IPreEnrollDataStore
{
    public SchedulingPreEnrollment PreEnrollData { get; set; }

    public JsonObject AdminPreEnrollData { get; set; }

    /// <summary>
    /// Called at the start of each QR code import, so data from an earlier enrollment does not
    /// carry into the next lookup.
    /// </summary>
    public void Clear()
    {
        PreEnrollData = null;
        AdminPreEnrollData = null;
    }
}
