/*
 * Navigation item whose text comes from the Photograph.Properties resources; the page name
 * defaults to "Photograph".
 */
using CyvaTro.Concrete;

namespace CyvaTro.UI.NavigationItems
{
    public class PhotographNavigation : NavigationItem
    {
        public PhotographNavigation() : base("Photograph", Photograph.Properties.Resources.Photograph) { }

        public PhotographNavigation(string pageName) : base(pageName, Photograph.Properties.Resources.Photograph) { }
    }
}
