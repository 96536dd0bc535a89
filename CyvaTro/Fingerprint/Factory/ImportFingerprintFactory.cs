using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using CyvaTro.Fingerprint.Abstract;


namespace CyvaTro.Fingerprint.Factory
{
#if WINDOWS
  [Export(typeof(IImportFingerprintFactory))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
#endif
  public class ImportFingerprintFactory : IImportFingerprintFactory
  {
    [ImportMany(typeof(IImportFingerprint))]
    public IEnumerable<IImportFingerprint> ImportFingerprints { get; set; }

    public IImportFingerprint Create(bool isMitreTest)
    {
      // Explicit user select import
      var import = ImportFingerprints.FirstOrDefault(x => x.CanExecute(isMitreTest));
      return import == null ? ImportFingerprints.FirstOrDefault(x => x.IsDefault()) : import;
    }
  }
}
