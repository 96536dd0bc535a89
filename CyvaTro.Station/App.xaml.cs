using System.ComponentModel.Composition.Hosting;
using System.Windows;

using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Presentation.Abstract.DataAccess;
using CyvaTro.UI;
using CyvaTro.UI.Services;

namespace CyvaTro.Station;

/// <summary>
/// The station program. At start it composes the parts of CyvaTro.Efts, CyvaTro and this program into
/// <see cref="MEF.Container"/>, reads the backend addresses, shows the main window, runs the exported
/// <see cref="IInitialization"/> parts and shows the login page.
/// </summary>
public partial class App : Application
{
    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        DispatcherHelper.Initialize();

        MEF.Container = new CompositionContainer(new AggregateCatalog(
            new AssemblyCatalog(typeof(EftsFile).Assembly),
            new AssemblyCatalog(typeof(MEF).Assembly),
            new AssemblyCatalog(typeof(App).Assembly)));

        DispatcherUnhandledException += (_, args) =>
        {
            MEF.Container.GetExportedValue<IMessageBox>().ShowError(args.Exception.Message, "Error");
            args.Handled = true;
        };

        await MEF.Container.GetExportedValue<IWebsiteInfoDataAccess>().InitAsync();

        var pageActivation = MEF.Container.GetExportedValue<PageActivation>();
        MainWindow = new MainWindow(pageActivation);
        MainWindow.Show();

        // A failed initialization is reported and the station goes on to the login page.
        foreach (var initialization in MEF.Container.GetExportedValues<IInitialization>().Where(x => x.CanExecute))
        {
            string error = null;

            try
            {
                await initialization.ExecuteAsync();
            }
            catch (Exception exception)
            {
                error = exception.Message;
            }

            if (error is not null || !initialization.OperationSuccessful)
            {
                MEF.Container.GetExportedValue<IMessageBox>().ShowWarning(error ?? $"{initialization.GetType().Name} did not succeed.", "Initialization");
            }
        }

        pageActivation.ShowLogin();
    }
}
