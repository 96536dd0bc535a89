/*
 * Gives the finger details options view four commands, taken from MEF by contract name, for moving
 * to the next or previous finger, capturing and importing.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.Messages;
using CyvaTro.UI.ViewModel;

namespace CyvaTro.Fingerprint.ViewModel.Options;

[Export(typeof(FingerprintDetailsOptionsViewModel))]
public class FingerprintDetailsOptionsViewModel
 : EnrollmentOptionsViewModel
{
    /// <summary>
    /// These imports do not allow defaults, so composition fails if any contract has no export.
    /// </summary>
    [Import("Finger Move Next")]
    public ICommand Next { get; set; }
    [Import("Finger Move Previous")]
    public ICommand Previous { get; set; }
    [Import("Finger Capture")]
    public ICommand Capture { get; set; }
    [Import("Finger Import")]
    public ICommand Import { get; set; }
}
