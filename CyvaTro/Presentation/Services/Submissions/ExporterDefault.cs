/*
 * Fallback exporter that writes an EFTS file's serialized bytes straight to the chosen path. It
 * marks itself as the default, never claims a file in IsExporter and never allows offline export,
 * so ExporterFactory returns it only after every non-default exporter has declined.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using CyvaTro.Presentation.Abstract;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts;
using System.IO;

namespace CyvaTro.Presentation.Services.Submissions
{
    public class ExporterDefault : IEftsFileExporter
    {
        [Import]
        public IEventWriter EventWriter { get; set; }

        [Import]
        public IEnrollmentModeFactory EnrollmentModeFactory { get; set; }

        [Import]
        public IFileLocations FileLocations { get; set; }

        public override bool IsDefault { get { return true; } }

        public override string Name { get { return "CyvaTro"; } }

        public override bool CanExportOffline(string tot, string ori, string dai)
        {
            return false;
        }

        public override async Task<bool> IsExporter(EftsFile efts)
        {
            await Task.CompletedTask;
            return false;
        }

        protected virtual void RemoveExtraFields(EftsFile eftsFile)
        {
        }

        /// <summary>
        /// File.WriteAllBytes replaces any existing file at savePath, and the work finishes before
        /// the completed task is returned.
        /// </summary>
        public override Task ExportAsync(EftsFile efts, string savePath)
        {
            File.WriteAllBytes(savePath, efts.Serialize());
            return Task.CompletedTask;
        }
    }
}
