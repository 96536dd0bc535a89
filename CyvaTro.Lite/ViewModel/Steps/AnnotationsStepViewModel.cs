/*
 * Defines the annotations step with empty parameter and state types and a non-shared creation
 * policy. Its only member is an imported AnnotationControlViewModel; everything else comes from
 * its base ControlViewModel.
 */
using System.ComponentModel.Composition;
using CommunityToolkit.Mvvm.ComponentModel;
using CyvaTro.Lite.Concrete.Attributes;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.ViewModel.Shared.Fingerprint;

namespace CyvaTro.Lite.ViewModel.Steps
{

    [ControlType(typeof(AnnotationsStepViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AnnotationsStepViewModel : ControlViewModel<AnnotationsControlParams, AnnotationsControlState> {
        #region Import
        [Import]
        public AnnotationControlViewModel AnnotationControlViewModel { get; set; }
        #endregion
    }
    public class AnnotationsControlParams {}
    public class AnnotationsControlState : ObservableObject {}
}
