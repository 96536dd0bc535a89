/*
 * Holds a finger position and an event that asks the view to show an annotation dialog.
 * OnShowAnnotationDialog raises that event and does nothing when no handler is attached.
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

[Export(typeof(HandControlViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
public class HandControlViewModel
     : ObservableObject
{
    /// <summary>
    /// The null-conditional means raising the event with no subscribers is a no-op; derived classes
    /// can override to intercept it.
    /// </summary>
    protected virtual void OnShowAnnotationDialog(FingerAnnotationEventArgs e)
    {
        ShowAnnotationDialog?.Invoke(this, e);
    }
    public event EventHandler<FingerAnnotationEventArgs> ShowAnnotationDialog;

    public FingerPosition FingerPosition { get; set; }
}
