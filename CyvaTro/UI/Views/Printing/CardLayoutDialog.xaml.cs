/*
 * Card layout dialog whose view model, imported through MEF when a container exists, becomes its
 * DataContext. Invoking the view model's CloseAction closes the dialog with DialogResult true.
 */
using CyvaTro.UI.ViewModel;
using System.ComponentModel.Composition;

namespace CyvaTro.UI.Views.Printing;

public partial class CardLayoutDialog : UserControls.DialogWindow
{
    public CardLayoutDialog()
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
    public CardLayoutViewModel? ViewModel
    {
        get { return DataContext as CardLayoutViewModel; }
        set { DataContext = value; }
    }
}
