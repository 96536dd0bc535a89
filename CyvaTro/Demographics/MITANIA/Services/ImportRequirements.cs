/*
 * Turns a scheduling pre-enrollment's photograph and signature requirements into minimum record
 * counts in the EFTS file's validation rules. Import runs the photograph step and then the
 * signature step on the same file. Each step returns early when its requirement is missing or not
 * required.
 */
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Demographics.Scheduling.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using System.ComponentModel.Composition;

namespace CyvaTro.Demographics.MITANIA.Services;

[Export(typeof(IImportRequirements))]
[PartCreationPolicy(CreationPolicy.Shared)]
internal sealed class ImportRequirements : IImportRequirements
{
    public void Import(SchedulingPreEnrollment preEnrollment, EftsFile eftsFile)
    {
        ImportPhotographRequirements(preEnrollment.Photograph, eftsFile);
        ImportSignatureRequirements(preEnrollment.Signature, eftsFile);
    }

    private void ImportPhotographRequirements(AppointmentTypePhotograph photograph, EftsFile eftsFile)
    {
        if (photograph is null)
            return;

        if (!photograph.IsRequired)
            return;

        // This assigns the minimum rather than adding to it, so a required photograph sets the
        // minimum to exactly one whatever it held before.
        eftsFile.Validation[RecordType.Photograph].Occurrences.Minimum = 1;
    }


    private void ImportSignatureRequirements(AppointmentTypeSignature signature, EftsFile eftsFile)
    {
        if (signature is null)
            return;

        if (!signature.IsRequired)
            return;

        RecordTypeValidation recordType = eftsFile.Validation[RecordType.Signature];

        // Each captured party adds one to the current minimum. For example, capturing both the
        // applicant and the technician on a minimum of 0 gives 2.
        if (signature.CaptureApplicant)
            recordType.Occurrences.Minimum = recordType.Occurrences.Minimum + 1;

        if (signature.CaptureTechnician)
            recordType.Occurrences.Minimum = recordType.Occurrences.Minimum + 1;
    }
}
