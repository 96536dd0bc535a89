/*
 * Determines the EnrollmentType to use for a given EftsFile.
 */
using CyvaTro.Concrete;
using CyvaTro.Efts;

namespace CyvaTro.Abstract;

public interface IEnrollmentPreInitializerFactory
{
    EnrollmentType GetEnrollmentType(EftsFile efts);
}
