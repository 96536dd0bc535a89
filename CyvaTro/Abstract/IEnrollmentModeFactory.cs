/*
 * Returns the EnrollmentMode for a given EftsFile; the caller shown treats null as no match.
 */
using CyvaTro.Concrete;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Abstract;

public interface IEnrollmentModeFactory
{
    EnrollmentMode GetEnrollmentMode(EftsFile efts);
}
