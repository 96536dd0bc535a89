/*
 * Navigation entry using the Signatures resource, titled "Signature" unless a page name is passed.
 */
using CyvaTro.Concrete;

namespace CyvaTro.Signature.NavigationItems
{
    public class SignatureNavigation : NavigationItem
    {
        public SignatureNavigation() : base("Signature", Properties.Resources.Signatures) { }

        public SignatureNavigation(string pageName) : base(pageName, Properties.Resources.Signatures) { }
    }
}
