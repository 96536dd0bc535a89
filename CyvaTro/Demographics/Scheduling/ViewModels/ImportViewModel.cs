/*
 * Backs the scheduling import dialog. It holds the entered appointment id and month-day. Its Save
 * command shows a warning through the message box when either value is empty, and otherwise calls
 * CloseAction so the owning window can close. CloseAction must be set before Save runs with both
 * values filled in.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Input;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using CyvaTro.Abstract;

namespace CyvaTro.Demographics.Scheduling.ViewModels;

[Export(typeof(ImportViewModel))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class ImportViewModel : ObservableObject
{
	#region Dependant

	private readonly IMessageBox _messageBox;
	#endregion

	#region Fields

	private string _appointmentId;
	private string _monthDay;

	#endregion

	[ImportingConstructor]
	public ImportViewModel(IMessageBox messageBox)
	{
		_messageBox = messageBox;
	}

	public string Title
	{
		get
		{
			return "Import Pre-Enrolled Scheduling Applicant";
		}
	}

	#region Bindable Properties

	public string AppointmentId
	{
		get { return _appointmentId; }
		set
		{
			SetProperty(ref _appointmentId, value);
		}
	}

	public string MonthDay
	{
		get { return _monthDay; }
		set
		{
			SetProperty(ref _monthDay, value);
		}
	}

	public bool IsCodeLookup
	{
		// This is true only when both strings are non-null and non-empty, so whitespace alone
		// counts as entered.
		get { return !string.IsNullOrEmpty(AppointmentId) && !string.IsNullOrEmpty(MonthDay); }
	}

	#endregion

	#region Bindable Commands

	public bool CanSave
	{
		get
		{
			return true;
		}
	}
	public ICommand Save
	{
		get
		{
			// A new command is built each time Save is read, and because it has no CanExecute it
			// is always enabled.
			return new RelayCommand(() =>
			{
				if (!IsCodeLookup)
				{
					_messageBox.ShowWarning("A QR Code and Date of Birth is required to continue", "All values must be entered");

					return;
				}

				CloseAction();
			});
		}
	}

	#endregion

	public Action CloseAction { get; set; }
}
