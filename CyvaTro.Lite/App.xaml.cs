/*
 * Starts the kiosk. It builds one MEF container over three assemblies and shows the main window.
 * It then copies the exported page and modal view models into the main view model's collections,
 * keyed by class name. Page and step views are wrapped into data templates keyed by their
 * view-model type, and modal templates are taken from the application's resources. Last, it clears
 * the app store and navigates to the login page by its key.
 */
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using Markdig;
using Markdig.Wpf;
using CyvaTro.Efts;
using CyvaTro.Lite.Abstract.Attributes;
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.Lite.ViewModel.Modals.Controls;
using CyvaTro.Lite.ViewModel.Pages;
using CyvaTro.Lite.ViewModel.Steps.Controls;
using CyvaTro.Lite.Views.Modals.Controls;
using CyvaTro.Lite.Views.Pages.Controls;
using CyvaTro.Lite.Views.Steps.Controls;
using CyvaTro.UI;
using CyvaTro.UI.Services;

namespace CyvaTro.Lite;

/// <summary>
/// The kiosk program. At start it composes the parts of CyvaTro.Efts, CyvaTro and this program, shows the main window
/// (splash page), fills the page, step and modal registries from the exports and goes to the login page.
/// </summary>
public partial class App : Application
{
    /// <summary>The main window (a <see cref="MainWindow"/>).</summary>
    public static Window StartWindow { get; private set; }

    /// <summary>The modal window shown now, if any.</summary>
    public static ModalWindow ModalWindow { get; set; }

    /// <summary>The markdown pipeline of the help and consent texts.</summary>
    public static MarkdownPipeline BuildPipeline() => new MarkdownPipelineBuilder().UseSupportedExtensions().Build();

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        DispatcherHelper.Initialize();

        // The container is assigned before the window is built and before any export is read
        // below, so every later step sees the composed parts.
        MEF.Container = new CompositionContainer(new AggregateCatalog(
            new AssemblyCatalog(typeof(EftsFile).Assembly),
            new AssemblyCatalog(typeof(MEF).Assembly),
            new AssemblyCatalog(typeof(App).Assembly)));

        var mainWindow = new MainWindow();
        StartWindow = mainWindow;
        MainWindow = mainWindow;
        // The window is shown before the collections are filled, so it is already visible while
        // the loops below run.
        mainWindow.Show();

        // ToList enumerates the exported view models once, so the page and modal loops below
        // filter the same instances.
        var viewModels = MEF.Container.GetExportedValues<IBaseViewModel>().ToList();

        foreach (var page in viewModels.OfType<PageViewModel>().Where(x => x is not MainWindowViewModel and not SplashScreenPageViewModel))
        {
            // The key is the short class name, so "UserLoginPageViewModel" here is the same string
            // that Reset receives at the end of startup.
            mainWindow.ViewModel.PageViewModelCollection[page.GetType().Name] = page;
        }

        foreach (var modal in viewModels.OfType<ModalViewModel>())
        {
            mainWindow.ViewModel.ModalWindow.ModalViewModelCollection[modal.GetType().Name] = modal;
        }

        foreach (var view in MEF.Container.GetExports<BasePage, IDataTemplateSelectorMetadata>())
        {
            // Value composes one instance of the view only to read its type; the template then
            // builds its own instances of that type.
            MainWindowViewModel.PageDataTemplateCollection[view.Metadata.ViewModelType.Name] = CreateTemplate(view.Metadata.ViewModelType, view.Value.GetType());
        }

        foreach (var view in MEF.Container.GetExports<BaseStep, IDataTemplateSelectorMetadata>())
        {
            // Step templates are keyed by the view-model Type itself, whereas page templates are
            // keyed by its Name.
            StepContainerViewModel.StepDataTemplateCollection[view.Metadata.ViewModelType] = CreateTemplate(view.Metadata.ViewModelType, view.Value.GetType());
        }

        // Modal templates come from the XAML resources rather than from exports. Only
        // DataTemplates whose DataType is a Type deriving from ModalViewModel qualify; a string
        // DataType is skipped.
        foreach (var template in Resources.Values.OfType<DataTemplate>().Where(x => x.DataType is Type type && typeof(ModalViewModel).IsAssignableFrom(type)))
        {
            ModalWindowViewModel.ModalDataTemplateCollection[(Type)template.DataType] = template;
        }

        mainWindow.ViewModel.AppStore.Clear();
        // This runs after the store is cleared and all collections are filled, so the login page
        // starts from an empty store.
        AppNavigationService.Reset("UserLoginPageViewModel");
    }

    private static DataTemplate CreateTemplate(Type viewModelType, Type viewType)
    {
        // WPF creates a viewType instance through its parameterless constructor each time the
        // template is applied to a viewModelType item.
        return new DataTemplate(viewModelType) { VisualTree = new FrameworkElementFactory(viewType) };
    }
}
