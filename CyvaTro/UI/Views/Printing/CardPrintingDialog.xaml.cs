/*
 * Card printing dialog whose view model, imported through MEF when a container exists, becomes its
 * DataContext. Invoking the view model's CloseAction sets DialogResult to true and closes the
 * window.
 */
using CyvaTro.Database;
using CyvaTro.UI.ViewModel;
using System.ComponentModel.Composition;

namespace CyvaTro.UI.Views.Printing;

public partial class CardPrintingDialog : UserControls.DialogWindow
{
    public CardPrintingDialog()
    {
        InitializeComponent();
        if (MEF.Container is not null)
            AttributedModelServices.SatisfyImportsOnce(MEF.Container, this);

        ViewModel.CloseAction = () =>
        {
            DialogResult = true;
            Close();
        };
    }

    [Import]
    public CardPrintingViewModel? ViewModel
    {
        get { return DataContext as CardPrintingViewModel; }
        set { DataContext = value; }
    }
}
