using CyvaTro.Lite.Views.Shared.Content;

namespace CyvaTro.Lite.Abstract.Services;

/// <summary>Tracks peripheral state for the footer Camera, Internet, Printer, and Scanner status indicators.</summary>
public interface IPeripheralStatusService
{
    /// <summary>State of the footer Camera indicator.</summary>
    IndicatorStatus CameraStatus { get; set; }

    /// <summary>State of the footer Internet indicator.</summary>
    IndicatorStatus InternetStatus { get; set; }

    /// <summary>State of the footer Printer indicator.</summary>
    IndicatorStatus PrinterStatus { get; set; }

    /// <summary>State of the footer Scanner indicator.</summary>
    IndicatorStatus ScannerStatus { get; set; }

    /// <summary>Re-evaluates the peripherals and updates the footer indicator states.</summary>
    Task UpdateStatusIndicatorsAsync();
}
