using System.ComponentModel.DataAnnotations;

namespace CyvaTro.Contracts.Enums;

/// <summary>
/// Each Display name is a resource key checked through nameof, so a new member needs a matching
/// Resources entry or the build fails.
/// </summary>
public enum PrintRequestStatus
{
    /// <summary>
    /// Pending is 0, so an unset request status reads as Pending.
    /// </summary>
    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_Pending))]
    Pending,            // Initial state

    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_ReadyToGenerate))]
    ReadyToGenerate,    // When a client requests to have a card generated, putting it in an idle queue and waiting to have an available worker to generate.

    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_GenerateQueued))]
    GenerateQueued,     // When requested to generate, Card generator fetches the card from storage and prepares it for the Printer queue.

    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_Generating))]
    Generating, // When KAC or Client picks up the job and generates the card. (DPI conversion, Bitmap editing, dithering, etc.).

    /// <summary>
    /// Failure states sit between success states, so a numeric check such as "&gt;= Generated" does
    /// not mean generation succeeded.
    /// </summary>
    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_GenerateFailed))]
    GenerateFailed,     // When card generator was unable to generate card for whatever reason. Not much context to why.

    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_Generated))]
    Generated,          // When generation job is complete.
    
    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_PrintQueued))]
    PrintQueued,        // When requested to print.
    
    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_Printing))]
    Printing,           // When Printer is actively printing the card.
    
    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_Printed))]
    Printed,            // When Printer is finised printing the card.
    
    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_PrintFailed))]
    PrintFailed,        // When Printer job is cancelled for whatever reason.

    /// <summary>
    /// Inspected and InspectionFailed come after Printed in the flow, and Shipped is last.
    /// </summary>
    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_Inspected))]
    Inspected,

    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_InspectionFailed))]
    InspectionFailed,

    [Display(ResourceType = typeof(Properties.Resources),
        Name = nameof(Properties.Resources.PrintRequestStatus_Shipped))]
    Shipped
}
