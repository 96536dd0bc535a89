/*
 * MEF exports every implementing type as a holder for pre-enrollment data, with a typed scheduling
 * record, an admin JSON object and a Clear method.
 */
using System.ComponentModel.Composition;
using System.Text.Json.Nodes;
using CyvaTro.Contracts.Models.Appointment;

namespace CyvaTro.Abstract
{
    [InheritedExport]
    public interface IPreEnrollDataStore
    {
        SchedulingPreEnrollment PreEnrollData { get; set; }

        JsonObject AdminPreEnrollData { get; set; }

        void Clear();
    }
}
