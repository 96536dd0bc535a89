/*
 * Copies data read from an identification card into the EFTS file that IEftsFileInfo holds at call
 * time, and MEF shares the service as one instance. Name and address go through the file's
 * Validation object. DOB is written on every call, while eye colour, height and sex are written
 * only when the card supplies them, and otherwise existing values stay.
 */
using CyvaTro.Presentation.Abstract;
using CyvaTro.DriversLicense.AAMVA;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using System.ComponentModel.Composition;
using DOB = CyvaTro.Efts.Validation.RecordTypes.Type02.DOB;
using EYE = CyvaTro.Efts.Validation.RecordTypes.Type02.EYE;

namespace CyvaTro.Presentation.Services;

[PartCreationPolicy(CreationPolicy.Shared)]
[Export(typeof(IUpdateEftService))]
public class UpdateEftService : IUpdateEftService
{
    private readonly IEftsFileInfo _eftsFileInfo;

    [ImportingConstructor]
    public UpdateEftService(IEftsFileInfo _eftsFileInfo)
    {
        this._eftsFileInfo = _eftsFileInfo;
    }

    public void UpdateEftFile(IdentificationCard identificationCard)
    {
        // The file is fetched on each call, so the updates go to whichever file is current at that
        // moment.
        CyvaTro.Efts.EftsFile eftsFile = _eftsFileInfo.EftsFile;
        Name name = new()
        {
            First = identificationCard.FirstName,
            Middle = identificationCard.MiddleName,
            Last = identificationCard.LastName
        };

        // Name and address are set through Validation, not SetField, so its setters decide how
        // they map onto fields.
        eftsFile.Validation.SetName(name);
        eftsFile.Validation.SetAddress(new Address(identificationCard.Address));
        eftsFile.SetField<DOB>(identificationCard.DateOfBirth, 0);
        if (!string.IsNullOrEmpty(identificationCard.EyeColor))
            eftsFile.SetField<EYE>(identificationCard.EyeColor, 0);
        // Height is written only when it is positive, as feet followed by inches padded to two
        // digits, so 5 ft 9 in gives "509" and 6 ft 11 in gives "611".
        if (identificationCard.Height.TotalInches > 0)
            eftsFile.SetField<CyvaTro.Efts.Validation.RecordTypes.Type02.HGT>($"{identificationCard.Height.Feet}{identificationCard.Height.Inches:D2}", 0);
        // Female maps to "F", Male to "M" and Undefined to "X". Any other enum value leaves SEX as
        // it was.
        switch (identificationCard.Sex)
        {
            case CyvaTro.DriversLicense.AAMVA.Enums.Sex.Female:
                eftsFile.SetField<CyvaTro.Efts.Validation.RecordTypes.Type02.SEX>("F", 0);
                break;
            case CyvaTro.DriversLicense.AAMVA.Enums.Sex.Male:
                eftsFile.SetField<CyvaTro.Efts.Validation.RecordTypes.Type02.SEX>("M", 0);
                break;
            case CyvaTro.DriversLicense.AAMVA.Enums.Sex.Undefined:
                eftsFile.SetField<CyvaTro.Efts.Validation.RecordTypes.Type02.SEX>("X", 0);
                break;
        }
    }
}
