/*
 * Recognises a fixed set of test codes and builds canned pre-enrollment summaries for test runs.
 * Each factory returns a new object that requests fingerprint and photograph services under the
 * same placeholder applicant name. The factories differ only in TOT and capture profile. The class
 * holds no state, so the methods can be called in any order.
 */
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Lite.Services
{
    public static class PreEnrollmentDataService
    {
        public static bool IsTestCode(string code)
        {
            // The match ignores case because the input is upper-cased first, so "ps-roll" returns
            // true. A null code throws before the switch is reached.
            switch (code.ToUpper())
            {
                case "PS-ROLL":
                case "PS-SLAP":
                case "PS-TEST":
                case "PS-PRINT":
                    return true;
                default:
                    return false;
            }
        }

        public static PreEnrollmentDataSummary GetDefaultSlap()
        {
            var data = new PreEnrollmentDataSummary();
            // Slap is the only factory that uses the Type14Slaps profile; roll, print and test all
            // use Type04.
            data.CaptureProfile = CaptureProfile.Type14Slaps;
            data.RequestedServices = new[] { DeviceServices.Fingerprint, DeviceServices.Photograph };
            data.TOT = "SLAP";
            data.Name = new Name() { FullName = "Applicant, Test", First = "Test", Last = "Applicant" };

            return data;
        }

        public static PreEnrollmentDataSummary GetDefaultRoll()
        {
            var data = new PreEnrollmentDataSummary();
            // Apart from the TOT value, this summary is identical to the ones from GetDefaultPrint
            // and GetDefaultTest.
            data.CaptureProfile = CaptureProfile.Type04;
            data.RequestedServices = new[] { DeviceServices.Fingerprint, DeviceServices.Photograph };
            data.TOT = "ROLL";
            data.Name = new Name() { FullName = "Applicant, Test", First = "Test", Last = "Applicant" };

            return data;
        }

        public static PreEnrollmentDataSummary GetDefaultPrint()
        {
            var data = new PreEnrollmentDataSummary();
            data.CaptureProfile = CaptureProfile.Type04;
            data.RequestedServices = new[] { DeviceServices.Fingerprint, DeviceServices.Photograph };
            data.TOT = "PRINT";
            data.Name = new Name() { FullName = "Applicant, Test", First = "Test", Last = "Applicant" };

            return data;
        }

        public static PreEnrollmentDataSummary GetDefaultTest()
        {
            var data = new PreEnrollmentDataSummary();
            data.CaptureProfile = CaptureProfile.Type04;
            data.RequestedServices = new[] { DeviceServices.Fingerprint, DeviceServices.Photograph };
            data.TOT = "TEST";
            data.Name = new Name() { FullName = "Applicant, Test", First = "Test", Last = "Applicant" };

            return data;
        }
    }
}
