using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using CyvaTro.Abstract;
using CyvaTro.Efts;

namespace CyvaTro.Concrete;

/// <summary>
/// The enrollment mode of an EFTS file: the first exported mode of its TOT, ORI and DAI, else the first that takes it by default.
/// </summary>
[Export(typeof(IEnrollmentModeFactory))]
public class EnrollmentModeFactory : IEnrollmentModeFactory
{
    [ImportMany(typeof(EnrollmentType))]
    public IEnumerable<EnrollmentType> EnrollmentTypes { get; set; }

    public EnrollmentMode GetEnrollmentMode(EftsFile efts)
    {
        // All modes of all imported types, in import order.
        EnrollmentMode[] enrollmentModes = EnrollmentTypes.SelectMany(x => x.EnrollmentModes).ToArray();
        // An exact match from any type wins over every default match; null when neither matches.
        return enrollmentModes.FirstOrDefault(x => x.IsTypeOf(efts)) ?? enrollmentModes.FirstOrDefault(x => x.IsDefaultTypeOf(efts));
    }
}
