using System.ComponentModel.Composition;
using System;
using System.Collections.Generic;
using CyvaTro.Efts.Properties;
using CyvaTro.Fingerprint.Abstract;


namespace CyvaTro.Fingerprint.Factory
{
#if WINDOWS
  [Export(typeof(IFlatbedScannerFactory))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
#endif
  public class FlatbedScannerFactory : IFlatbedScannerFactory
  {
    [ImportMany(typeof(IScanBase))]
    public IEnumerable<Lazy<IScanBase, CyvaTro.Abstract.IDefaultMetadata>> FlatbedScanners { get; set; }

    /// <summary>
    /// Creates this instance.
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when no flatbed scanner can be found</exception>
    [NotNull]
    public IScanBase Create()
    {
      foreach (var export in FlatbedScanners)
      {
        if (!export.Metadata.IsDefault)
          return export.Value;
      }

      foreach (var export in FlatbedScanners)
      {
        if (export.Metadata.IsDefault)
          return export.Value;
      }

      throw new InvalidOperationException("The default flatbed scanner was missing");
    }
  }
}
