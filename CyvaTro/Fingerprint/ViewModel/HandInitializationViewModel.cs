/*
 * Holds an initialization percentage for binding; SetProperty raises a change only when the value
 * differs.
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

[Export(typeof(HandInitializationViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
public class HandInitializationViewModel
     : ObservableObject
{
    /// <summary>
    /// Starts at 0; nothing here limits it to 0–100.
    /// </summary>
    private int _percentage;
    public int Percentage
    {
        get => _percentage;
        set => SetProperty(ref _percentage, value);
    }
}
