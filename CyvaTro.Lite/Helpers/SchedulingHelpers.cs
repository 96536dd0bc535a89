using System;

namespace CyvaTro.Lite.Helpers;

public static class SchedulingHelpers
{
    /// <summary>Whether the code is a scheduling appointment id ("sc..."), not a pre-enrolment barcode.</summary>
    public static bool CheckIsAppointmentScheduling(string code)
    {
        // Case-insensitive: "SC123" counts, and null gives false.
        return code?.StartsWith("sc", StringComparison.OrdinalIgnoreCase) == true;
    }
}
