/*
 * Supplies fixed English display texts, one static property per print-request status. Each
 * property is named Type_Member, so a Display attribute pointing at this class can find it by
 * name. Every getter returns a literal, so the texts do not change with the culture. A new status
 * needs a matching property here.
 */
namespace CyvaTro.Contracts.Properties
{
    /// <summary>
    /// Display texts of the contracts' enums (used through [Display(ResourceType = ...)]).
    /// </summary>
    public class Resources
    {
        public static string PrintRequestStatus_Pending => "Pending";
        public static string PrintRequestStatus_ReadyToGenerate => "Ready To Generate";
        public static string PrintRequestStatus_GenerateQueued => "Generate Queued";
        public static string PrintRequestStatus_Generating => "Generating";
        public static string PrintRequestStatus_GenerateFailed => "Generate Failed";
        public static string PrintRequestStatus_Generated => "Generated";
        public static string PrintRequestStatus_PrintQueued => "Print Queued";
        public static string PrintRequestStatus_Printing => "Printing";
        public static string PrintRequestStatus_Printed => "Printed";
        public static string PrintRequestStatus_PrintFailed => "Print Failed";
        public static string PrintRequestStatus_Inspected => "Inspected";
        public static string PrintRequestStatus_InspectionFailed => "Inspection Failed";
        public static string PrintRequestStatus_Shipped => "Shipped";
    }
}
