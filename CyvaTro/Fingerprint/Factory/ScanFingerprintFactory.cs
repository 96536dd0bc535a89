using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using CyvaTro.Fingerprint.Abstract;


namespace CyvaTro.Fingerprint.Factory
{
#if WINDOWS
  [Export(typeof(IScanFingerprintFactory))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
#endif
  public class ScanFingerprintFactory : IScanFingerprintFactory
  {
    [ImportMany(typeof(IScanFingerprint))]
    public IEnumerable<IScanFingerprint> ScanFingerprints { get; set; }

    public IScanFingerprint Create(bool isMitreTest)
    {
      // Explicit user select import
      var import = ScanFingerprints.FirstOrDefault(x => x.CanExecute(isMitreTest));
      return import == null ? ScanFingerprints.FirstOrDefault(x => x.IsDefault()) : import;
    }
  }
}
