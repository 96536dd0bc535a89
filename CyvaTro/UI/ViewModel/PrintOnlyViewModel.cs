/*
 * Demographic page for print-only enrollments. Once MEF imports are satisfied, it applies
 * administration settings to three record fields: the Collector value and visibility, and whether
 * ClientId and EmployeeId are shown. Each step does nothing when the file's validation has no such
 * field. Shipping is enabled only when the file has no ApostillePriority field, and every refresh
 * re-raises that flag.
 */
using System.ComponentModel.Composition;
using CyvaTro.Efts;
using CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

namespace CyvaTro.UI.ViewModel
{
    [Export(typeof(PrintOnlyViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PrintOnlyViewModel : DemographicViewModel
    {
        public override void OnImportsSatisfied()
        {
            base.OnImportsSatisfied();
            SetCollectorFlag();
            SetClientIdFlag();
            SetEmployeeIdFlag();
        }

        /// <summary>
        /// Adds the shipping flag to the base refresh so bindings re-read it.
        /// </summary>
        protected override void Refresh(ViewModelBase viewModel)
        {
            base.Refresh(viewModel);
            OnPropertyChanged(nameof(IsShippingEnabled));
        }

        private void SetCollectorFlag()
        {
            var Collector = EftsFile.Validation.GetField<Collector>();

            if (Collector == null)
            {
                return;
            }

            // "Y" and "AY" store Y; any other setting value stores N.
            if (AdministrationSettings.Collector == "Y" || AdministrationSettings.Collector == "AY")
            {
                EftsFile.SetField<Collector>("Y");
            }
            else
            {
                EftsFile.SetField<Collector>("N");
            }

            // The "A" forms also show the field. For example "AN" stores N and makes it visible,
            // while "N" stores N and hides it.
            if (AdministrationSettings.Collector == "AY" || AdministrationSettings.Collector == "AN")
            {
                Collector.Visibility = true;
            }
            else
            {
                Collector.Visibility = false;
            }
        }

        public void SetClientIdFlag()
        {
            ClientId ClientId = EftsFile.Validation.GetField<ClientId>();

            if (ClientId == null)
            {
                return;
            }

            // Shown only when the setting asks for it; otherwise the field is hidden.
            if (AdministrationSettings.ShowClientId)
            {
                ClientId.Visibility = true;
            }

            else
            {
                ClientId.Visibility = false;
            }
        }

        public void SetEmployeeIdFlag()
        {
            EmployeeId EmployeeId = EftsFile.Validation.GetField<EmployeeId>();

            if (EmployeeId == null)
            {
                return;
            }

            // Same rule as ClientId, driven by ShowEmployeeId.
            if (AdministrationSettings.ShowEmployeeId)
            {
                EmployeeId.Visibility = true;
            }

            else
            {
                EmployeeId.Visibility = false;
            }
        }

        /// <summary>
        /// Recomputed on each read from the current file.
        /// </summary>
        public bool IsShippingEnabled => EftsFile.GetField<ApostillePriority>() == null;
    }
}
