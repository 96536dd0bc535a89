/*
 * Code-behind for a dialog whose view model comes from MEF composition; when the view model
 * invokes its close action, the dialog reports a true result and closes.
 */
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.UserControls;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace CyvaTro.UI.Views.Printing;

public partial class CardCopiesDialog : DialogWindow
{
    public CardCopiesDialog()
    {
        InitializeComponent();

        // Composition sets ViewModel, and through it DataContext, so this must run before
        // CloseAction is assigned below.
        if (MEF.Container is CompositionContainer container)
            container.SatisfyImportsOnce(this);

        ViewModel.CloseAction = () =>
        {
            DialogResult = true;
            Close();
        };
    }

    /// <summary>
    /// The import is stored as the DataContext, so XAML bindings see the same instance, and the
    /// getter yields null if DataContext holds another type.
    /// </summary>
    [Import]
    public CardCopiesViewModel ViewModel
    {
        get => DataContext as CardCopiesViewModel;
        set => DataContext = value;
    }
}
