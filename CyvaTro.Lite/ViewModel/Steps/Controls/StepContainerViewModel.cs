/*
 * Holds the current step and its active control as bindable properties, along with a static map
 * from view-model type to data template that StepContainerTemplateSelector reads when choosing
 * views.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CyvaTro.Lite.Abstract.Core;
using System.ComponentModel.Composition;
using System.Windows;

namespace CyvaTro.Lite.ViewModel.Steps.Controls;

[PartCreationPolicy(CreationPolicy.NonShared)]
public class StepContainerViewModel : ObservableObject
{
	public StepContainerViewModel() { }

	public IStepViewModel? Step
	{
		get => _step;
		set => SetProperty(ref _step, value);
	}
	public IControlViewModel? ActiveControl
	{
		get => _activeControl;
		set => SetProperty(ref _activeControl, value);
	}

	/// <summary>
	/// The map is static, so all containers share it; a template registered once applies to every
	/// instance.
	/// </summary>
	public static IDictionary<Type, DataTemplate> StepDataTemplateCollection { get; set; } = new Dictionary<Type, DataTemplate>();

	private IStepViewModel? _step;
	private IControlViewModel? _activeControl;
}
