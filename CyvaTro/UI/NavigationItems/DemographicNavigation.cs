/*
 * Navigation item for a page chosen by the caller; its text defaults to "Demographics" unless one
 * is given.
 */
using CyvaTro.Concrete;

namespace CyvaTro.UI.NavigationItems
{
    public class DemographicNavigation : NavigationItem
    {
        public DemographicNavigation(string pageName) : base(pageName, "Demographics") { }

        public DemographicNavigation(string pageName, string text) : base(pageName, text) { }
    }
}
