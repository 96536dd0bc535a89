/*
 * This is the view model for the fingerprint card forms settings page. It is a Shared MEF export,
 * so every importer within one container receives the same instance.
 */
using System.ComponentModel.Composition;
using CyvaTro.Printing.Models;
using CyvaTro.UI.ViewModel;
using CyvaTro.Printing.Abstract;
using System.Windows;

namespace CyvaTro.Printing.ViewModels
{
    [Export(typeof(FingerprintCardFormsViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class FingerprintCardFormsViewModel : SettingsViewModelBase<FingerprintCardFormsSettings>
    {
        public FingerprintCardFormsViewModel()
        {

        }

        /// <summary>
        /// MEF uses this constructor. The settings are handed to SettingsViewModelBase.
        /// </summary>
        [ImportingConstructor]
        public FingerprintCardFormsViewModel(FingerprintCardFormsSettings printingLayoutSettings, ICardLayoutService cardLayoutService) : base(printingLayoutSettings)
        {

        }
    }
}
