/*
 * Signature step view which, beyond what BaseStep provides, disposes every signature capture
 * control in its logical tree when the page is unloaded.
 */
using CyvaTro.Lite.Attributes;
using CyvaTro.Lite.ViewModel.Steps;
using CyvaTro.Signature.Views.UserControls;
using CyvaTro.UI.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.Views.Steps
{
    /// <summary>
    /// Interaction logic for SignatureStep.xaml
    /// </summary>
    [StepViewModel(typeof(SignatureStepViewModel))]
    public partial class SignatureStep
    {
        public SignatureStep()
        {
            InitializeComponent();
        }

        protected override void PageUnloaded()
        {
            base.PageUnloaded();
            // Runs only after BaseStep has forwarded Unloaded to a ControlViewModel; each
            // SignatureCaptureControl the logical-tree search returns is disposed.
            foreach (SignatureCaptureControl captureControl in VisualHelpers.FindLogicalChildren<SignatureCaptureControl>(this))
            {
                captureControl.Dispose();
            }
        }
    }
}
