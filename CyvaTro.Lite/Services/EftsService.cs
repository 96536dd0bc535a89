/*
 * Copies a pre-enrollment summary into the shared EFTS file held by IEftsFileInfo. The capture
 * profile, name and TOT are always written. The remaining fields depend on whether the app store
 * is in scheduling mode. Scheduling mode adds the appointment, contact details and, when one
 * exists, the technician's official signature. Otherwise the file gets the station location and
 * applicant id.
 */
using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Models;
using System.ComponentModel.Composition;
using System.Drawing;
using CyvaTro.Contracts.Models.Appointment;

namespace CyvaTro.Lite.Services;

[PartCreationPolicy(CreationPolicy.Shared)]
public class EftsService : IEftsService
{
    private readonly IEftsFileInfo _eftsFileInfo;
    private readonly AdministrationSettings _administrationSettings;
    private readonly IAppStore _appStore;

    [ImportingConstructor]
    public EftsService(IEftsFileInfo eftsFileInfo, AdministrationSettings administrationSettings, IAppStore appStore)
    {
        _eftsFileInfo = eftsFileInfo;
        _administrationSettings = administrationSettings;
        _appStore = appStore;
    }

    public void PopulateEftsFile(PreEnrollmentDataSummary preEnrollmentDataSummary)
    {
        _eftsFileInfo.CaptureProfile = preEnrollmentDataSummary.CaptureProfile;

        _eftsFileInfo.EftsFile.Demographic.Name = preEnrollmentDataSummary.Name;
        _eftsFileInfo.EftsFile.Transaction.TOT = preEnrollmentDataSummary.TOT;

        if (_appStore.IsScheduling)
        {
            // The registration code from the app store is stored as the AppointmentId field; each
            // indexer call passes a field name and two zero indices.
            _eftsFileInfo.EftsFile["AppointmentId", 0, 0] = _appStore.RegistrationCode;

            _eftsFileInfo.EftsFile["Email", 0, 0] = preEnrollmentDataSummary.Email;

            _eftsFileInfo.EftsFile["Phone", 0, 0] = preEnrollmentDataSummary.Phone;

            var signature = _appStore.TechnicianSignature;

            // Without a signature the method stops here, after the other scheduling fields have
            // already been written.
            if (signature == null) return;

            // Vector signatures are stored as they are, while uncompressed ones are raw data first
            // turned into a bitmap of the stored width and height; any other format adds no
            // signature.
            if (signature.Format == Efts.Enums.SignatureCompression.VectorData)
            {
                _eftsFileInfo.EftsFile.Signatures.Set(Efts.Enums.SignatureType.Official,
                    Efts.Enums.SignatureCompression.VectorData,
                    signature.Data);
            }
            else if (signature.Format == Efts.Enums.SignatureCompression.Uncompressed)
            {
                Bitmap bitmap = EftsFile.SignatureConverter.ConvertFromRawToBmp(signature.Data, new Size(signature.Width, signature.Height));

                _eftsFileInfo.EftsFile.Signatures.Set(Efts.Enums.SignatureType.Official,
                    Efts.Enums.SignatureCompression.Uncompressed,
                    bitmap);
            }
        }
        else
        {
            // Non-scheduling files carry the station location and applicant id instead of the
            // appointment and contact fields.
            _eftsFileInfo.EftsFile["Location", 0, 0] = _administrationSettings.Location;
            _eftsFileInfo.EftsFile["ApplicantId", 0, 0] = preEnrollmentDataSummary.ApplicantId;
        }
    }

}
