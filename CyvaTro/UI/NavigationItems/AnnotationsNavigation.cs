/*
 * Navigation item that passes "Annotations" as both constructor arguments.
 */
using CyvaTro.Concrete;

namespace CyvaTro.UI.NavigationItems
{
    public class AnnotationsNavigation : NavigationItem
    {
        public AnnotationsNavigation() : base("Annotations", "Annotations") { }
    }
}
