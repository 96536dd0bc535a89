/*
 * Chooses an exporter for an EFTS file from all exporters that MEF composes, and the factory
 * itself is shared as one instance. GetExporter asks each non-default exporter in turn and returns
 * the first that claims the file. If none claims it, GetExporter returns the first exporter marked
 * default and throws when there is none. CanExportOffline is true as soon as any exporter allows
 * it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Efts;

namespace CyvaTro.Presentation.Services.Submissions;

[PartCreationPolicy(CreationPolicy.Shared)]
[Export(typeof(IExporterFactory))]
internal class ExporterFactory : IExporterFactory
{
    [ImportMany(typeof(IEftsFileExporter))]
    public IEnumerable<IEftsFileExporter> EftsFileExporters { get; set; }

    public bool CanExportOffline(string tot, string ori, string dai)
    {
        return EftsFileExporters.Any(exporter => exporter.CanExportOffline(tot, ori, dai));
    }

    public async Task<IEftsFileExporter> GetExporter(EftsFile efts)
    {
        foreach (var exporter in EftsFileExporters.Where(_ => !_.IsDefault))
        {
            if (await exporter.IsExporter(efts))
                return exporter;
        }
        foreach (var x in EftsFileExporters)
        {
            if (x.IsDefault)
            {
                return x;
            }
        }
        throw new InvalidOperationException("The default EFTS Exporter was missing");
    }    
}
