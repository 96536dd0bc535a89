/*
 * Picks the view template for step content: control view models look up their exact runtime type
 * in the shared static template map on StepContainerViewModel, and other items use the default
 * selection.
 */
using CyvaTro.Lite.ViewModel.Core;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.Lite.ViewModel.Steps.Controls;

public class StepContainerTemplateSelector : DataTemplateSelector
{
	public override DataTemplate SelectTemplate(object item, DependencyObject container)
	{
		DataTemplate? dataTemplate;

		if (item is ControlViewModel) {
			dataTemplate = StepContainerViewModel.StepDataTemplateCollection[item.GetType()];
		}
		else {
			dataTemplate = base.SelectTemplate(item, container);
		}

		return dataTemplate;
	}
}
