/*
 * Base for the demographic pages: sets the options page to "Applicant", shows navigation, and
 * returns DataContext typed as DemographicViewModel, or null for any other type.
 */
using CyvaTro.Abstract;
using CyvaTro.UI.ViewModel;
using CyvaTro.UI.Views;
using CyvaTro.UI.Views.Pages;

namespace CyvaTro.UI.Views.Demographic
{
    public abstract class DemographicBase : BasePage
    {
        public override string OptionsPage { get { return "Applicant"; } }
        public override bool ShowNavigation { get { return true; } }
        public DemographicViewModel DemographicViewModel { get { return DataContext as DemographicViewModel; } }
    }
}
