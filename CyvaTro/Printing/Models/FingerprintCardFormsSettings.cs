/*
 * Shared, persisted record of which fingerprint card layouts are enabled, kept as two separate
 * lists for printing and scanning. CardLayoutService reconciles both lists against the imported
 * card layouts and saves them.
 */
using System.ComponentModel.Composition;
using CyvaTro.Models;

namespace CyvaTro.Printing.Models
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(FingerprintCardFormsSettings))]
    [Serializable]
    public class FingerprintCardFormsSettings : SettingsBase<FingerprintCardFormsSettings>
    {
        protected override string FileName => "FingerprintCardForms";

        public List<LayoutItem> PrintingLayouts { get; set; } = new List<LayoutItem>();

        public List<LayoutItem> ScanningLayouts { get; set; } = new List<LayoutItem>();
    }
}
