/*
 * Navigation item that passes "Fingerprint Rolls" and "Fingerprints" to NavigationItem.
 */
using CyvaTro.Concrete;

namespace CyvaTro.UI.NavigationItems
{
    public class FingerprintNavigation : NavigationItem
    {
        public FingerprintNavigation() : base("Fingerprint Rolls", "Fingerprints") { }
    }
}
