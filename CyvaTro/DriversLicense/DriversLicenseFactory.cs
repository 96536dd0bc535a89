/*
 * A shared part that receives the single exported licence reader through an MEF import and exposes
 * it as DriversLicenseReader.
 */
using System.ComponentModel.Composition;
using CyvaTro.DriversLicense.Abstract;

namespace CyvaTro.DriversLicense
{
    [Export(typeof(IDriversLicenseFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DriversLicenseFactory : IDriversLicenseFactory
    {
        [Import]
        public IDriversLicenseReader DriversLicenseReader { get; set; }
    }
}
