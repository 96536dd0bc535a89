/*
 * Holds session-wide state for one kiosk visit as a single shared MEF part: the registration code,
 * date of birth, enrollment summary, technician credentials and several lookup lists. IsScheduling
 * has no stored value and is worked out from RegistrationCode each time it is read. Clear resets
 * the per-visit fields and then clears the imported ServiceStore, so that import must be satisfied
 * before Clear is called.
 */
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Contracts.Models.Technician;
using CyvaTro.Efts.Model;
using CyvaTro.Enums;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Helpers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.Stores
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AppStore : IAppStore
    {
        public string RegistrationCode { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public PreEnrollmentDataSummary PreEnrollmentDataSummary { get; set; }

        public IEnumerable<ModalButtonTypes> ModalButtonTypes { get; set; }
        public IEnumerable<DeviceServices> Capabilities { get; set; }
        public IEnumerable<AppointmentSurveyReason> SurveyReasons { get; set; }

        [Import]
        public IServiceStore ServiceStore { get; set; }

        public bool IsDemoMode { get; set; }
        public bool IsRegistration { get; set; }
        /// <summary>
        /// Evaluated on every read, so it follows any change to RegistrationCode at once.
        /// </summary>
        public bool IsScheduling => SchedulingHelpers.CheckIsAppointmentScheduling(RegistrationCode);
        public bool HasIdentityDocument { get; set; }
        public string TechnicianUsername { get; set; }
        public string TechnicianBearerToken { get; set; }
        public SignatureData TechnicianSignature { get; set; }
        public string LoginCode { get; set; }

        /// <summary>
        /// Capabilities, SurveyReasons, ModalButtonTypes aside, the technician username, token and
        /// signature are not reset here and carry over to the next visit.
        /// </summary>
        public void Clear()
        {
            RegistrationCode = default;
            DateOfBirth = default;
            PreEnrollmentDataSummary = default;
            ModalButtonTypes = default;
            IsDemoMode = default;
            IsRegistration = default;
            HasIdentityDocument = default;
            LoginCode = default;
            // Throws NullReferenceException if the ServiceStore import was never satisfied.
            ServiceStore.Clear();
        }
    }
}
