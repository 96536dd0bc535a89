/*
 * Defines the print-only kiosk enrollment type with fixed values: TOT "PRINT", ORI and DAI
 * "CYVATRO", a validation file path and a PRINT validation object. It has no navigation items and
 * exactly one enrollment mode.
 */
using System.Collections.Generic;

namespace CyvaTro.Lite.EnrollmentTypes
{
    public class Kiosk : CyvaTro.Concrete.EnrollmentType
    {
        public override string Text => CyvaTro.Lite.Properties.Resources.EnrollmentType_PrintOnly;

        public override string ValidationFileName => "Kiosk\\Kiosk.json";

        /// <summary>
        /// As an expression-bodied property, each read creates a new PRINT validation instance.
        /// </summary>
        public override CyvaTro.Efts.Serialization.Validation TotValidation => new CyvaTro.Lite.ValidationFiles.PRINT();
        public override string TOT => "PRINT";
        public override string ORI => "CYVATRO";
        public override string DAI => "CYVATRO";
        public override CyvaTro.Concrete.NavigationItem[] NavigationItems => new CyvaTro.Concrete.NavigationItem[] { };

        /// <summary>
        /// Each read builds a new array holding a new StandardEnrollmentMode bound to this
        /// instance, so the mode objects are not shared between reads.
        /// </summary>
        public override IEnumerable<CyvaTro.Concrete.EnrollmentMode> EnrollmentModes => new CyvaTro.Concrete.EnrollmentMode[] { new StandardEnrollmentMode(this) };

        /// <summary>
        /// The single mode captures with profile Type04 on the LiveScan device and always reports
        /// itself visible.
        /// </summary>
        protected class StandardEnrollmentMode : CyvaTro.Concrete.EnrollmentMode
        {
            public override CyvaTro.Efts.Enums.CaptureProfile[] CaptureProfiles { get; set; } = { CyvaTro.Efts.Enums.CaptureProfile.Type04 };

            public StandardEnrollmentMode(CyvaTro.Concrete.EnrollmentType enrollmentType) : base(enrollmentType) { }

            /// <summary>
            /// A new TcnGenerator is created on every read. It is given the Location from the
            /// owning type's AdministrationSettings, or null when those settings are absent.
            /// </summary>
            public override CyvaTro.Abstract.ITcnGenerator TcnGenerator => new CyvaTro.Presentation.Services.TCN.TcnGenerator(EnrollmentType.AdministrationSettings?.Location);
            public override CyvaTro.Efts.Enums.CaptureDevice[] CaptureDevices => new CyvaTro.Efts.Enums.CaptureDevice[] {
                CyvaTro.Efts.Enums.CaptureDevice.LiveScan
            };

            public override bool IsVisible => true;

        }
    }
}
