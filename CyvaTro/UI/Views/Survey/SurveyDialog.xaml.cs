/*
 * Code-behind for a survey dialog that gets its view model through MEF, starts the view model's
 * initialization, and closes with a true result when the view model calls its close action.
 */
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views.UserControls;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace CyvaTro.UI.Views.Survey;

public partial class SurveyDialog : DialogWindow
{
    public SurveyDialog()
    {
        InitializeComponent();

        if (MEF.Container is CompositionContainer container)
            container.SatisfyImportsOnce(this);

        ViewModel.CloseAction = () =>
        {
            DialogResult = true;
            Close();
        };
        // Initialize is started but not awaited, so the constructor returns and the dialog can
        // open while it runs, and any exception it raises is not observed here.
        _ = ViewModel.Initialize();
    }

    [Import]
    public SurveyDialogViewModel ViewModel
    {
        get => DataContext as SurveyDialogViewModel;
        set => DataContext = value;
    }

}
