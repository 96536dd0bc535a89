using CyvaTro.Abstract;
using CyvaTro.Efts.Enums;
using CyvaTro.Lite.Models;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Abstract.Stores;

/// <summary>Service-menu scoped state shared between the services menu, services pages, and the active workflow.</summary>
[InheritedExport]
public interface IServiceStore
{
    /// <summary>In-memory store of the EFTS file currently being built by the workflow.</summary>
    IEftsFileInfo EftsFileInfo { get; set; }

    /// <summary>Single finger selected for capture, where applicable.</summary>
    FingerPosition? SingleFinger { get; set; }

    /// <summary>Whether fingerprints have been captured for the current session.</summary>
    bool FingerprintsCaptured { get; set; }

    /// <summary>Whether a service workflow is currently running.</summary>
    bool ServiceStarted { get; set; }

    /// <summary>Whether fingerprint capture is skipped.</summary>
    bool SkipCapture { get; set; }

    /// <summary>Direction of the current workflow transition.</summary>
    TransitionDirection? TransitionDirection { get; set; }

    /// <summary>Transaction type being processed by the active workflow.</summary>
    string TransactionType { get; set; }

    /// <summary>Clears the stored state.</summary>
    void Clear();
}
