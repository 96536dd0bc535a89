/*
 * Hosts a Windows Forms signature device inside WPF and exposes the captured image as Value. The
 * constructor places the first MEF-imported provider that reports a connected device in FormHost,
 * and SignatureProvider is read back from FormHost on every access. Start, stop and clear requests
 * arrive as messenger messages registered on Loaded, while provider events drive Value, IsEnabled
 * and Visibility. Unloaded calls Dispose, which unhooks events and messages and disposes the
 * provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Signature.Abstract;
using CyvaTro.Signature.Messages;
using CyvaTro.UI;

namespace CyvaTro.Signature.Views.UserControls;

/// <summary>
/// Interaction logic for SignatureCaptureControl.xaml
/// </summary>
public partial class SignatureCaptureControl : UserControl, IDisposable
{
    /// <summary>
    /// Filled by SatisfyImportsOnce with every exported ISignatureProvider; their order decides
    /// which connected device is picked.
    /// </summary>
    [ImportMany(typeof(ISignatureProvider))]
    public IEnumerable<ISignatureProvider> SignatureProviders { get; set; }

    public static readonly DependencyProperty ValueProperty = 
        DependencyProperty.Register("Value", typeof(byte[]), typeof(SignatureCaptureControl));
    
    public SignatureCaptureControl()
    {
        InitializeComponent();
        var container = MEF.Container;
        if (container != null)
            AttributedModelServices.SatisfyImportsOnce(MEF.Container, this);

        // With no connected device FormHost stays empty, SignatureProvider is null, and each
        // message handler below does nothing.
        var provider = SignatureProviders.FirstOrDefault(sc => sc.IsDeviceConnected);
        
        if (provider != null)
            SetSignatureProvider(provider);

        // Stays disabled until the provider reports IsDeviceActive as true.
        IsEnabled = false;
        Loaded += SignatureCaptureControl_Loaded;
        Unloaded += SignatureCaptureControl_Unloaded;
    }
    
    private void SignatureCaptureControl_Unloaded(object sender, RoutedEventArgs e)
    {
        Dispose();
    }
    
    private void SignatureCaptureControl_Loaded(object sender, RoutedEventArgs e)
    {
        // Registrations are keyed to this instance; UnregisterAll in Dispose clears them, so a
        // later Loaded can register again without the messenger rejecting a duplicate.
        WeakReferenceMessenger.Default.Register<StartCaptureMessage>(this, 
            (o, a) =>
            {
                SignatureProvider?.StartCapture();
                //Clearing Old Inky Data
                SignatureProvider?.ClearCapture();
            });

        WeakReferenceMessenger.Default.Register<StopCaptureMessage>(this,
            (o, b) =>
            {
                SignatureProvider?.CompleteSignature();
            });

        WeakReferenceMessenger.Default.Register<ClearCaptureMessage>(this,
            (o, d) =>
            {
                SignatureProvider?.ClearCapture();
            });
    }

    private void SetSignatureProvider(ISignatureProvider signatureProvider)
    {
        // The provider must also be a Windows Forms Control or this cast throws; Child is assigned
        // before the event hookups because SignatureProvider reads it back from FormHost.
        FormHost.Child = (System.Windows.Forms.Control)signatureProvider;
        SignatureProvider.SigningCompleted += SignatureControl_SigningCompleted;
        SignatureProvider.PropertyChanged += SignatureControl_PropertyChanged;

        if (SignatureProvider is ICancellableSignature cancellableSignature)
            cancellableSignature.SigningCancelled += SignatureControl_SigningCancelled;
    }
    
    /// <summary>
    /// Null when FormHost is null or when its child does not implement ISignatureProvider.
    /// </summary>
    public ISignatureProvider SignatureProvider => FormHost?.Child as ISignatureProvider;

    /// <summary>
    /// This get/sets the signature for the calling class.
    /// </summary>
    public byte[] Value
    {
        get { return (byte[])GetValue(ValueProperty); }
        set { SetValue(ValueProperty, value); }
    }

    #region Event Handlers

    private void SignatureControl_SigningCompleted(object sender, EventArgs e)
    {
        // Value changes only here, when the device reports a finished signature.
        Value = SignatureProvider.GetSignature();
    }

    private void SignatureControl_SigningCancelled(object sender, EventArgs e)
    {
        SignatureProvider.StopCapture();
    }

    private void SignatureControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // For example, IsDeviceActive turning false disables the control and collapses it so it
        // takes no layout space; other property names are ignored.
        if (e.PropertyName != nameof(ISignatureProvider.IsDeviceActive)) return;
        IsEnabled = SignatureProvider.IsDeviceActive;
        Visibility = SignatureProvider.IsDeviceActive ? Visibility.Visible : Visibility.Collapsed;
    }

    #endregion

    #region IDisposable Method

    public void Dispose()
    {
        // Handlers are removed before the provider is disposed, so the provider keeps no reference
        // to this control through its events.
        if (SignatureProvider != null)
        {
            SignatureProvider.SigningCompleted -= SignatureControl_SigningCompleted;
            SignatureProvider.PropertyChanged -= SignatureControl_PropertyChanged;
        }

        if (SignatureProvider is ICancellableSignature cancellableSignature)
            cancellableSignature.SigningCancelled -= SignatureControl_SigningCancelled;
        
        WeakReferenceMessenger.Default.UnregisterAll(this);
        SignatureProvider?.Dispose();
        GC.SuppressFinalize(this);
    }
    #endregion
}
