using System.ComponentModel.Composition;

using CyvaTro.Abstract;

namespace CyvaTro.Concrete
{
    /// <summary>
    /// Hands the station registered for the scanner (got by the licence check) to every exported enrollment type.
    /// </summary>
    [Export(typeof(IPreInitialization))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class StationPreInitialization : IPreInitialization
    {
        [ImportMany]
        public IEnumerable<Lazy<EnrollmentType>> EnrollmentTypes { get; set; }

        public void InitializeSettings(Models.Station station)
        {
            // Reading Value creates each type when it is not yet made; every type gets the same
            // station, in import order.
            foreach (var enrollmentType in EnrollmentTypes)
            {
                enrollmentType.Value.PreInitializeSettings(station);
            }
        }
    }
}
