using System.ComponentModel.Composition;
using System;
using System.Collections.Generic;
using CyvaTro.Efts.Properties;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Models;


namespace CyvaTro.Fingerprint.Factory
{
#if WINDOWS
  [Export(typeof(IFingercyvaTronerFactory))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
#endif
  public class FingercyvaTronerFactory : IFingercyvaTronerFactory
  {
    private readonly object mutex = new();

    [Import]
    public AdministrationSettings AdministrationSettings { get; set; }

    [ImportMany(typeof(FingercyvaTroner))]
    public IEnumerable<Lazy<FingercyvaTroner, CyvaTro.Abstract.INameMetadata>> FingercyvaTroner { get; set; }

    /// <summary>
    /// Creates the fingerprint scanner.
    /// </summary>
    /// <param name="fullInitialize">if set to <c>true</c> [full initialize], false for a partial (background) initialization.</param>
    /// <exception cref="InvalidOperationException">Thrown when no fingerprint scanner can be found</exception>
    [NotNull]
    public FingercyvaTroner Create(bool fullInitialize)
    {
      lock (mutex)
      {
        return ConnectedScanner(fullInitialize);
      }
    }

    private FingercyvaTroner ConnectedScanner(bool fullInitialize)
    {
      if (!string.IsNullOrEmpty(AdministrationSettings.CurrentScanner))
      {
        // Use 'current' fingerprint scanner if configured
        foreach (var export in FingercyvaTroner)
        {
          // Find correct 'current' fingerprint scanner
          if (export.Metadata.Name == AdministrationSettings.CurrentScanner)
          {
            // Need to make sure fingerprint scanner is initialized
            if (!export.Value.IsConnected && !(fullInitialize ? export.Value.Initialize() : export.Value.PartialInitialize())) continue;

            return export.Value;
          }
        }
      }

      foreach (var export in FingercyvaTroner)
      {
        // Need to make sure fingerprint scanner is initialized
        if (!export.Value.IsConnected)
        {
          if (!(fullInitialize ? export.Value.Initialize() : export.Value.PartialInitialize())) continue;
        }

        // Save updated current fingerprint scanner
        AdministrationSettings.CurrentScanner = export.Metadata.Name;
        AdministrationSettings.Save();

        return export.Value;
      }

      // Must always have a default fingerprint scanner
      foreach (var export in FingercyvaTroner)
      {
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        // ReSharper disable once HeuristicUnreachableCode
        if (string.IsNullOrEmpty(export.Metadata.Name)) return export.Value;
      }

      throw new InvalidOperationException("The default null fingerprint scanner was missing");
    }

    public string GetSerialNo()
    {
      var scanner = Create(false);
      try
      {
        return scanner.GetLicenseKey();
      }
      finally
      {
        scanner?.CloseAllDevices();
      }
    }
  }
}
