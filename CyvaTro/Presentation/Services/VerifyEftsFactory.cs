/*
 * Fills in an EftsFile's validation rules when it has none. The rules come from the enrollment
 * mode that the injected factory picks for the file.
 */
using System.ComponentModel.Composition;
using System.Linq;

using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts;
using CyvaTro.Models;
using CyvaTro.Presentation.Abstract;

namespace CyvaTro.Presentation.Services;

[Export(typeof(IVerifyEftsFactory))]
public class VerifyEftsFactory : IVerifyEftsFactory
{
    private readonly IEnrollmentModeFactory _enrollmentModeFactory;

    [ImportingConstructor]
    public VerifyEftsFactory(IEnrollmentModeFactory enrollmentModeFactory, AdministrationSettings administrationSettings)
    {
        _enrollmentModeFactory = enrollmentModeFactory;
    }

    public void ReadValidation(EftsFile efts)
    {
        // Any existing record type validation means the file is already set up, so it is left
        // alone.
        if (efts.Validation.RecordTypeValidations.Any())
        {
            return;
        }

        EnrollmentMode enrollmentMode = _enrollmentModeFactory.GetEnrollmentMode(efts);
        if (enrollmentMode is null)
        {
            // No matching mode leaves the validation as it was.
            return;
        }

        efts.Validation = enrollmentMode.TotValidation;
    }
}
