/*
 * Copies a pre-enrollment's identity and contact details into EFTS fields. The name parts are
 * combined through Name into one full name, and the appointment id, email and phone are then
 * written to their scheduling fields.
 */
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Demographics.Scheduling.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using System.ComponentModel.Composition;
using SchedulingType01 = CyvaTro.Efts.Validation.RecordTypes.Type01.Scheduling;
using SchedulingType02 = CyvaTro.Efts.Validation.RecordTypes.Type02.Scheduling;

namespace CyvaTro.Demographics.Scheduling.Services;

[Export(typeof(IImportDemographics))]
[PartCreationPolicy(CreationPolicy.Shared)]
internal class ImportDemographics : IImportDemographics
{
	public void Import(SchedulingPreEnrollment preEnrollment, EftsFile eftsFile)
	{
		Name name = new Name()
		{
			First = preEnrollment.FirstName,
			Last = preEnrollment.LastName,
			Middle = preEnrollment.MiddleName,
			Suffix = preEnrollment.Suffix,
		};
		// The name field receives only the combined FullName string, so how the parts are joined
		// is decided by Name.
		eftsFile.SetField<NAM>(name.FullName);
		eftsFile.SetField<SchedulingType01.AppointmentId>(preEnrollment.AppointmentId);
		eftsFile.SetField<SchedulingType02.Email>(preEnrollment.Email);
		eftsFile.SetField<SchedulingType02.Phone>(preEnrollment.Phone);
	}
}
