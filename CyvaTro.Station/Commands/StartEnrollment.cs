using System.ComponentModel.Composition;
using System.Windows.Input;

using CyvaTro.Abstract;
using CyvaTro.Concrete;

namespace CyvaTro.Station.Commands;

/// <summary>
/// Starts an enrollment of the given <see cref="EnrollmentType"/>: its mode (chosen by the type when it can select one,
/// else its first visible mode), a new EFTS file of that mode, then the mode's navigation items from its initial page.
/// </summary>
[Export("Start Enrollment", typeof(ICommand))]
internal class StartEnrollment : ICommand
{
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly PageActivation _pageActivation;

    [ImportingConstructor]
    public StartEnrollment(IEftsFileInfo eftsFileInfo, PageActivation pageActivation)
    {
        _eftsFileInfo = eftsFileInfo;
        _pageActivation = pageActivation;
    }

    public bool CanExecute(object parameter) => parameter is EnrollmentType;

    public async void Execute(object parameter)
    {
        var enrollmentType = (EnrollmentType)parameter;

        var enrollmentMode = enrollmentType.CanSelectEnrollmentMode
            ? await enrollmentType.SelectEnrollmentModeAsync()
            : enrollmentType.EnrollmentModes.FirstOrDefault(x => x.IsVisible);

        if (enrollmentMode is null)
        {
            return;
        }

        enrollmentType.SelectedEnrollmentMode = enrollmentMode;
        await _eftsFileInfo.New(enrollmentMode);
        _pageActivation.StartEnrollmentMode(enrollmentMode);
    }

    public event EventHandler CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }
}
