using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Messages;
using CyvaTro.UI;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.Station;

/// <summary>
/// The station's page host (the main window's view model). It shows the exported page of a <c>PageName</c>
/// (on <see cref="ShowPageMessage"/> or <see cref="Show"/>) with the exported <c>Options</c> panel the page names,
/// keeps the pages gone through for Go Back, lists the open enrollment's navigation items, the exported
/// enrollment types (home), the setting types and the named <see cref="ICommand"/> exports.
/// </summary>
[Export(typeof(IPageActivation))]
[Export]
[PartCreationPolicy(CreationPolicy.Shared)]
public class PageActivation : ObservableObject, IPageActivation
{
    private readonly Stack<(string PageName, object Parameter)> _history = new();
    private readonly ICurrentUser _currentUser;
    private readonly IMessageBox _messageBox;
    private UserControl _page;
    private UserControl _options;
    private NavigationItem[] _navigationItems = [];
    private EnrollmentType[] _enrollmentTypes = [];
    private SettingType[] _settingTypes = [];
    private bool _isHome;

    [ImportingConstructor]
    public PageActivation(ICurrentUser currentUser, IMessageBox messageBox)
    {
        _currentUser = currentUser;
        _messageBox = messageBox;
        WeakReferenceMessenger.Default.Register<ShowPageMessage>(this, (_, message) => Show(message.PageName));
    }

    /// <summary>The busy overlay over the window (shown while the pages work, e.g. closing an enrollment).</summary>
    [Import]
    public IBusyViewModel Busy { get; set; }

    /// <summary>Runs the "Start Enrollment" command export with the enrollment type chosen on the home.</summary>
    public ICommand StartEnrollment { get; } = new RelayCommand<EnrollmentType>(enrollmentType =>
        MEF.Container.GetExportedValue<ICommand>("Start Enrollment").Execute(enrollmentType));

    public UserControl Page { get => _page; private set => SetProperty(ref _page, value); }

    public UserControl Options { get => _options; private set => SetProperty(ref _options, value); }

    public bool ShowNavigation => Page is BasePage { ShowNavigation: true };

    public NavigationItem[] NavigationItems { get => _navigationItems; private set => SetProperty(ref _navigationItems, value); }

    public EnrollmentType[] EnrollmentTypes { get => _enrollmentTypes; private set => SetProperty(ref _enrollmentTypes, value); }

    public SettingType[] SettingTypes { get => _settingTypes; private set => SetProperty(ref _settingTypes, value); }

    public bool IsHome { get => _isHome; private set => SetProperty(ref _isHome, value); }

    /// <summary>The named commands of the catalog (every <c>[Export("name", typeof(ICommand))]</c>), by contract name.</summary>
    public NamedCommand[] Commands { get; } = GetCommandNames().Select(name => new NamedCommand(name)).ToArray();

    public UserControl Show(string pageName, object parameter = null)
    {
        var page = Display(pageName, parameter);

        if (page is not null)
        {
            _history.Push((pageName, parameter));
        }

        return page;
    }

    /// <summary>Shows the login page of the exported <see cref="ILoginPage"/> (a real one before the default).</summary>
    public void ShowLogin()
    {
        NavigationItems = [];
        SettingTypes = [];
        _history.Clear();
        var loginPage = MEF.Container.GetExports<ILoginPage, INullObjectMetadata>().OrderBy(x => x.Metadata.IsNullObject).First().Value;
        Show(loginPage.PageName);
    }

    /// <summary>The home of a logged-in user: the exported enrollment types to start, and the settings pages (setting types).</summary>
    public void ShowHome()
    {
        _history.Clear();
        SetPage(null);
        EnrollmentTypes = MEF.Container.GetExportedValues<EnrollmentType>().Where(x => x.IsVisible).ToArray();
        SettingTypes = MEF.Container.GetExportedValues<SettingType>().Where(x => x.IsVisible).OrderBy(x => x.Order).ToArray();
        IsHome = true;
    }

    /// <summary>
    /// Shows the navigation items of the started enrollment's mode (then the exported ones its type adds)
    /// and goes to its initial page.
    /// </summary>
    public void StartEnrollmentMode(EnrollmentMode enrollmentMode)
    {
        NavigationItems = enrollmentMode.NavigationItems
            .Concat(enrollmentMode.EnrollmentType.AdditionalNavigationItems)
            .Where(x => x.IsVisible(_currentUser.IsOnline))
            .ToArray();
        _history.Clear();
        Show(enrollmentMode.InitialPage);
    }

    public void CloseEnrollment()
    {
        NavigationItems = [];
        ShowHome();
    }

    public void GoBack() => GoBack(1);

    public void GoBack(int skip)
    {
        for (int index = 0; index < skip && _history.Count > 0; index++)
        {
            _history.Pop();
        }

        if (_history.Count == 0)
        {
            ShowHome();
            return;
        }

        var (pageName, parameter) = _history.Peek();
        Display(pageName, parameter);
    }

    public async void Logoff()
    {
        await _currentUser.LogoffAsync();
        ShowLogin();
    }

    public void Restart()
    {
        Process.Start(Environment.ProcessPath!);
        Application.Current.Shutdown();
    }

    public void ShutDown() => Application.Current.Shutdown();

    private UserControl Display(string pageName, object parameter)
    {
        var page = GetExport("PageName", pageName);

        if (page is null)
        {
            _messageBox.ShowError($"The page \"{pageName}\" is not in the program.", "Page missing");
            return null;
        }

        SetPage(page);
        (page.DataContext as IViewModelPage)?.OnPageEnter(parameter);
        return page;
    }

    private void SetPage(UserControl page)
    {
        if (Page is not null)
        {
            (Page.DataContext as IViewModelPage)?.OnPageLeave();
            (Page as IDisposable)?.Dispose();
        }

        IsHome = false;
        Page = page;
        Options = page is BasePage { OptionsPage: { } options } ? GetExport("Options", options) : null;
        OnPropertyChanged(nameof(ShowNavigation));
    }

    private static UserControl GetExport(string key, string name) =>
        MEF.Container.GetExports<UserControl, IDictionary<string, object>>()
            .FirstOrDefault(x => x.Metadata.TryGetValue(key, out var value) && value as string == name)?.Value;

    private static IEnumerable<string> GetCommandNames()
    {
        string commandType = AttributedModelServices.GetTypeIdentity(typeof(ICommand));

        return MEF.Container.Catalog.Parts.AsEnumerable()
            .SelectMany(part => part.ExportDefinitions)
            .Where(export => export.Metadata.TryGetValue(CompositionConstants.ExportTypeIdentityMetadataName, out var type) && type as string == commandType)
            .Select(export => export.ContractName)
            .Distinct()
            .OrderBy(name => name);
    }
}

/// <summary>A named <see cref="ICommand"/> export, composed when it is run from the commands menu.</summary>
public class NamedCommand(string name)
{
    public string Name => name;

    public ICommand Command => new RelayCommand(() =>
    {
        var command = MEF.Container.GetExportedValue<ICommand>(name);

        if (command.CanExecute(null))
        {
            command.Execute(null);
        }
    });
}
