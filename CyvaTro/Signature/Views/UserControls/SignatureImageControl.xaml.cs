/*
 * Shows a signature through an imported ISignatureControlViewModel held in DataContext and
 * forwards the SignatureType dependency property into it. Imports run in the constructor only when
 * the MEF container exists; otherwise ViewModel is whatever DataContext already holds.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CyvaTro.Efts.Enums;
using CyvaTro.UI;
using CyvaTro.UI.Abstract;

namespace CyvaTro.Signature.Views.UserControls;

/// <summary>
/// Interaction logic for SignatureImageControl.xaml
/// </summary>
public partial class SignatureImageControl : UserControl, IDisposable
{
     public static readonly DependencyProperty SignatureTypeProperty =
        DependencyProperty.Register("SignatureType", typeof(SignatureType), typeof(SignatureImageControl), new PropertyMetadata(SignatureType.Unknown, SignatureTypeChanged));

    [Import]
    public ISignatureControlViewModel ViewModel
    {
        get { return DataContext as ISignatureControlViewModel; }
        set { DataContext = value; }
    }

    public SignatureImageControl()
    {
        InitializeComponent();
        var container = MEF.Container;
        if (container == null)
            return;
        AttributedModelServices.SatisfyImportsOnce(MEF.Container, this);
    }

    public SignatureType SignatureType
    {
        get { return (SignatureType)GetValue(SignatureTypeProperty); }
        set { SetValue(SignatureTypeProperty, value); }
    }

    /// <summary>
    /// WPF calls this only when the value actually changes, so setting Unknown, the default, on a
    /// fresh control never reaches the view model; a null ViewModel also skips the update.
    /// </summary>
    private static void SignatureTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var signatureControl = d as SignatureImageControl;
        if (signatureControl?.ViewModel != null)
            signatureControl.ViewModel.SignatureType = (SignatureType)e.NewValue;
    }

    #region IDisposable Method

    /// <summary>
    /// Disposes whatever view model DataContext currently holds; nothing happens when it is null.
    /// </summary>
    public void Dispose()
    {
        ViewModel?.Dispose();
    }
    #endregion
}
