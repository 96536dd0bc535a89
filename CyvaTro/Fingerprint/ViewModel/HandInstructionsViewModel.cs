/*
 * Builds the instruction text for the current finger. A flat position gives the slap message and
 * any other gives the roll message. A fixed line about the scanner follows, along with the
 * finger's readable name. Changing the finger re-raises the three dependent texts.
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

namespace CyvaTro.Fingerprint.ViewModel;

[Export(typeof(HandInstructionsViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
public class HandInstructionsViewModel : ObservableObject
{
    private FingerPosition _fingerPosition;
    public FingerPosition FingerPosition
    {
        get => _fingerPosition;
        set
        {
            // Dependent texts are raised only when the finger actually changes, which avoids
            // redundant refreshes when the same value is set again.
            if (SetProperty(ref _fingerPosition, value))
            {
                OnPropertyChanged(nameof(Heading));
                OnPropertyChanged(nameof(SubHeading));
                OnPropertyChanged(nameof(FingerName));
            }
        }
    }
    /// <summary>
    /// The global:: prefix is needed because this property, also called FingerName, would otherwise
    /// hide the class of the same name.
    /// </summary>
    public string FingerName => global::CyvaTro.Efts.Classes.FingerName.GetFingerName(FingerPosition);
 
    public string Heading
    {
        get
        {
            return FingerPosition.IsFlat() ? Properties.Resources.SlapFingerMessage : Properties.Resources.RollFingerMessage;
        }
    }
 
    public string SubHeading => Properties.Resources.OnTheScanner;
}
