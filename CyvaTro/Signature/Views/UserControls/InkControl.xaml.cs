/*
 * Wraps an ink surface that starts disabled. On each pen-up it stores the result of GetSignature
 * in the Value dependency property and then raises ValueChanged, so listeners read the new Value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Signature.Views.UserControls;

/// <summary>
/// Interaction logic for InkControl.xaml
/// </summary>
public partial class InkControl : UserControl, IDisposable
{
    /// <summary>
    /// Registered without metadata, so Value defaults to null and has no change callback;
    /// ValueChanged is raised only from the pen-up handler, never when a binding sets Value.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(byte[]), typeof(InkControl));

    /// <summary>
    /// Used to get/set the signature.
    /// </summary>
    public byte[] Value
    {
        get { return (byte[])GetValue(ValueProperty); }
        set { SetValue(ValueProperty, value); }
    }

    public InkControl()
    {
        InitializeComponent();
        IsEnabled = false;
    }
    
    protected virtual void OnValueChanged()
    {
        ValueChanged?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler<EventArgs> ValueChanged;

    #region Event Handlers

    private void signatureControl_PenUp(object sender, EventArgs e)
    {
        Value = GetSignature();
        OnValueChanged();
    }

    #endregion

    #region Private Methods

    private byte[] GetSignature()
    {
        return null;
    }

    #endregion

    #region IDisposable Method

    public void Dispose()
    {
        
    }
    #endregion
}
