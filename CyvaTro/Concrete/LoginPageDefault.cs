/*
 * Shared fallback ILoginPage export whose page name is Login, tagged with IsNullObject metadata.
 */
using System.ComponentModel.Composition;

using CyvaTro.Abstract;

using static System.ComponentModel.Composition.CreationPolicy;

namespace CyvaTro.Concrete;

[Export(typeof(ILoginPage)), PartCreationPolicy(Shared)]
[ExportMetadata("IsNullObject", true)]
public class LoginPageDefault : ILoginPage
{
    public string PageName => "Login";
}
