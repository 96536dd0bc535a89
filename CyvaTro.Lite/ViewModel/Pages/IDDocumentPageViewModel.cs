/*
 * Shows the applicant's ID document details (type, number, issue and expiry dates, issuing country
 * and state) copied from the pre-enrollment summary in the app store. Each field is a string
 * property that raises change notification so the view updates. Back returns to the previous page
 * and Next goes to ID verification.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ViewModel.Core;
using CyvaTro.UI.Messages;
using System.ComponentModel.Composition;
using System.Windows.Input;

namespace CyvaTro.Lite.ViewModel.Pages;

[Export]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class IDDocumentPageViewModel : PageViewModel
{
	private string _documentName;
	private string _documentNumber;
	private string _issueDate;
	private string _expireDate;
	private string _issueCountry;
	private string _issueState;
	private ICommand? _backClickedCommand;
	private ICommand? _nextClickedCommand;

	[Import]
	private IAppStore AppStore { get; set; }

	/// <summary>
	/// The values are copied once here and not re-read later. The null check covers only AppStore
	/// itself: with no store, every field becomes null, but a null summary would still throw.
	/// </summary>
	public override void Initialize()
	{
		DocumentName = AppStore?.PreEnrollmentDataSummary.IdDocumentType;
		DocumentNumber = AppStore?.PreEnrollmentDataSummary.IdNumber;
		IssueDate = AppStore?.PreEnrollmentDataSummary.IdIssueDate;
		ExpireDate = AppStore?.PreEnrollmentDataSummary.IdExpirationDate;
		IssueCountry = AppStore?.PreEnrollmentDataSummary.IdDocumentCountry;
		IssueState = AppStore?.PreEnrollmentDataSummary.IdDocumentState;
	}

	#region Properties
	public string DocumentName
	{
		get => _documentName;
		set => SetProperty(ref _documentName, value);
	}
	public string DocumentNumber
	{
		get => _documentNumber;
		set => SetProperty(ref _documentNumber, value);
	}
	public string IssueDate
	{
		get => _issueDate;
		set => SetProperty(ref _issueDate, value);
	}
	public string ExpireDate
	{
		get => _expireDate;
		set => SetProperty(ref _expireDate, value);
	}
	public string IssueCountry
	{
		get => _issueCountry;
		set => SetProperty(ref _issueCountry, value);
	}
	public string IssueState
	{
		get => _issueState;
		set => SetProperty(ref _issueState, value);
    }
    #endregion

    #region Commands
    /// <summary>
    /// Built on first read and cached in its field, so the view binds to a single instance.
    /// </summary>
    public ICommand? BackClickedCommand => _backClickedCommand
        ?? (_backClickedCommand = new RelayCommand(() => AppNavigationService.NavigateBack()));

    public ICommand? NextClickedCommand => _nextClickedCommand
        ?? (_nextClickedCommand = new RelayCommand(() => AppNavigationService.Navigate(nameof(IDVerificationPageViewModel))));
    #endregion

    /// <summary>
    /// Removes any CheckListUpdatedMessage registration this instance holds on the default
    /// messenger before the base class disposes.
    /// </summary>
    public override void Dispose()
    {
		WeakReferenceMessenger.Default.Unregister<CheckListUpdatedMessage>(this);
		base.Dispose();
    }
}
