/*
 * Holds the title, message and amount for a yes/no charge confirmation and exposes its two
 * callbacks as commands.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.UI.ViewModel;

[Export(typeof(ChargeDialogViewModel))]
public class ChargeDialogViewModel
{
    public string Title { get; set; }
    public string Message { get; set; }
    public decimal Amount { get; set; }
    public Action YesAction { get; set; }
    public Action NoAction { get; set; }

    /// <summary>
    /// Each read builds a new command around whatever action is assigned at that moment.
    /// </summary>
    public ICommand Yes => new RelayCommand(YesAction);
    public ICommand No => new RelayCommand(NoAction);
}
