/*
 * Builds record-type validation profiles, one per record type or transaction variant, each a
 * RecordTypeValidation holding a new FieldValidationDictionary of per-field rule objects from the
 * matching RecordTypes namespace. Every method is an extension on Serialization.Validation but
 * reads nothing from it, and the caller receives the new profile and decides where to use it.
 * Record-level limits are set through Occurrences as a MinMax pair that is fixed, supplied by the
 * caller or defaulted. The Type-14 builder also narrows per-field occurrence counts after
 * construction. Each call creates new rule instances, so changing one returned profile does not
 * affect profiles from other calls.
 */
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Model;
using Type01 = CyvaTro.Efts.Validation.RecordTypes.Type01;
using Type02 = CyvaTro.Efts.Validation.RecordTypes.Type02;
using Type04 = CyvaTro.Efts.Validation.RecordTypes.Type04;
using Type07 = CyvaTro.Efts.Validation.RecordTypes.Type07;
using Type08 = CyvaTro.Efts.Validation.RecordTypes.Type08;
using Type10 = CyvaTro.Efts.Validation.RecordTypes.Type10;
using Type14 = CyvaTro.Efts.Validation.RecordTypes.Type14;
using Type15 = CyvaTro.Efts.Validation.RecordTypes.Type15;
using CyvaTro.Efts.Validation.RecordTypes.Type01.Scheduling;

namespace CyvaTro.Efts.Validation.Extensions
{
    public static class RecordTypeValidationExtensions
    {
        /// <summary>
        /// Smallest Transaction profile: only the twelve shared Type01 rules, with UpperCase
        /// switched on and no Occurrences set.
        /// </summary>
        public static RecordTypeValidation AddTransactionV7(this Serialization.Validation validation)
        {
            var validations = new RecordTypeValidation(Enums.RecordType.Transaction)
            {
                UpperCase = true,
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
                    new Type01.LEN(),
					new Type01.VER(),
					new Type01.CNT(),
					new Type01.TOT(),
					new Type01.DAT(),
					new Type01.PRY(),
					new Type01.DAI(),
					new Type01.ORI(),
					new Type01.TCN(),
					new Type01.TCR(),
					new Type01.NSR(),
					new Type01.NTR()
				})
            };

            return validations;
        }
		/// <summary>
		/// Extends the V7 set with DOM, GMT, DCS, ANM and GNS plus the scheduling AppointmentId
		/// rule, for eighteen rules in all.
		/// </summary>
		public static RecordTypeValidation AddTransaction(this Serialization.Validation validation)
        {
            var validations = new RecordTypeValidation(Enums.RecordType.Transaction)
            {
                UpperCase = true,
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
                    new Type01.LEN(),
					new Type01.VER(),
					new Type01.CNT(),
					new Type01.TOT(),
					new Type01.DAT(),
					new Type01.PRY(),
					new Type01.DAI(),
					new Type01.ORI(),
					new Type01.TCN(),
					new Type01.TCR(),
					new Type01.NSR(),
					new Type01.NTR(),
					new Type01.DOM(),
                    new Type01.GMT(),
					new Type01.DCS(),
					new Type01.ANM(),
                    new Type01.GNS(),
                    new AppointmentId()
                })
            };

            return validations;
        }

        /// <summary>
        /// Shares the V7 twelve and DOM, GMT and DCS with AddTransaction, but ends with TCD and QR
        /// instead of ANM, GNS and AppointmentId, for seventeen rules.
        /// </summary>
        public static RecordTypeValidation AddTransactionCyvaTro(this Serialization.Validation validation)
        {
            var validations = new RecordTypeValidation(Enums.RecordType.Transaction)
            {
                UpperCase = true,
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
                    new Type01.LEN(),
					new Type01.VER(),
					new Type01.CNT(),
					new Type01.TOT(),
					new Type01.DAT(),
					new Type01.PRY(),
					new Type01.DAI(),
					new Type01.ORI(),
					new Type01.TCN(),
					new Type01.TCR(),
					new Type01.NSR(),
					new Type01.NTR(),
					new Type01.DOM(),
                    new Type01.GMT(),
					new Type01.DCS(),
					new Type01.TCD(),
					new Type01.QR()
                })
            };

            return validations;
        }

        /// <summary>
        /// Demographics is the only builder here that sets neither UpperCase nor Occurrences, so
        /// both keep whatever RecordTypeValidation starts with; the profile holds thirty Type02
        /// rules.
        /// </summary>
        public static RecordTypeValidation AddDemographics(this Serialization.Validation validation)
        {
            var validations = new RecordTypeValidation(Enums.RecordType.Demographics)
            {
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
					new Type02.LEN(),
					new Type02.IDC(),
					new Type02.RET(),
					new Type02.ATN(),
					new Type02.SCO(),
					new Type02.OCA(),
					new Type02.FBI(),
					new Type02.SID(),
					new Type02.SOC(),
					new Type02.MNU(),
					new Type02.NAM(),
					new Type02.AKA(),
					new Type02.POB(),
					new Type02.CTZ(),
					new Type02.DOB(),
					new Type02.SEX(),
					new Type02.RAC(),
					new Type02.SMT(),
					new Type02.HGT(),
					new Type02.WGT(),
					new Type02.EYE(),
					new Type02.HAI(),
					new Type02.RFP(),
					new Type02.DPR(),
					new Type02.EAD(),
					new Type02.OCP(),
                    new Type02.RES(),
					new Type02.TSR(),
					new Type02.IMA(),
                    new Type02.CRI(),
				})
            };

            return validations;
        }

		public static RecordTypeValidation AddFingerprintsType4(this Serialization.Validation validation,
            MinMax occurrences = null)
        {
            // A null argument becomes MinMax(0, 14), so omitting it allows zero to fourteen Type-4
            // records, while an explicit MinMax(2, 10) is passed through unchanged.
            if (occurrences is null) occurrences = new MinMax(0, 14);

            var validations = new RecordTypeValidation(Enums.RecordType.FingerprintsType4)
            {
                Occurrences = occurrences,
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
                    new Type04.LEN(),
					new Type04.IDC(),
					new Type04.IMP(),
					new Type04.FGP(),
					new Type04.ISR(),
					new Type04.HLL(),
					new Type04.VLL(),
					new Type04.GCA(),
					new Type04.DAT()
                })
            };

            return validations;
        }

        /// <summary>
        /// Uses the same nine field codes as Type-4 but from the Type07 namespace, and the record
        /// count is fixed at zero or one with no caller override.
        /// </summary>
        public static RecordTypeValidation AddFingerprintsType7(this Serialization.Validation validation)
        {
            var validations = new RecordTypeValidation(Enums.RecordType.FingerprintsType7)
            {
                Occurrences = new MinMax(0, 1),
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
                    new Type07.LEN(),
					new Type07.IDC(),
					new Type07.IMP(),
					new Type07.FGP(),
					new Type07.ISR(),
					new Type07.HLL(),
					new Type07.VLL(),
					new Type07.GCA(),
					new Type07.DAT()
                })
            };

            return validations;
        }

        /// <summary>
        /// Only the lower bound comes from the caller and the upper stays 2: the default 0 makes
        /// signatures optional, while AddSignature(1) yields MinMax(1, 2) and requires at least
        /// one.
        /// </summary>
        public static RecordTypeValidation AddSignature(this Serialization.Validation validation, int minimum = 0)
        {
            var validations = new RecordTypeValidation(Enums.RecordType.Signature)
            {
                Occurrences = new MinMax(minimum, 2),
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
					new Type08.LEN(),
					new Type08.IDC(),
					new Type08.SIG(),
					new Type08.SRT(),
					new Type08.ISR(),
					new Type08.HLL(),
					new Type08.VLL(),
					new Type08.DAT()
                })
            };

            return validations;
        }

        /// <summary>
        /// At most one photograph record is allowed; the profile carries seventeen Type10 rules,
        /// ending with SAP.
        /// </summary>
        public static RecordTypeValidation AddPhotograph(this Serialization.Validation validation)
        {
            var validations = new RecordTypeValidation(Enums.RecordType.Photograph)
            {
                Occurrences = new MinMax(0, 1),
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
                    new Type10.LEN(),
					new Type10.IDC(),
					new Type10.IMT(),
					new Type10.SRC(),
					new Type10.PHD(),
					new Type10.HLL(),
					new Type10.VLL(),
					new Type10.SLC(),
					new Type10.THPS(),
					new Type10.TVPS(),
					new Type10.CGA(),
					new Type10.CSP(),
					new Type10.POS(),
					new Type10.POA(),
					new Type10.PXS(),
					new Type10.DAT(),
					new Type10.SAP()
				})
            };

            return validations;
        }

        public static RecordTypeValidation AddFingerprintsType14(this Serialization.Validation validation, 
            MinMax occurrences = null)
        {
            // Same null-to-MinMax(0, 14) default as AddFingerprintsType4, applied before the
            // profile is built so Occurrences is never assigned null.
            if (occurrences is null) occurrences = new MinMax(0, 14);

            var validations = new RecordTypeValidation(Enums.RecordType.FingerprintsType14)
            {
                Occurrences = occurrences,
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
                    new Type14.LEN(),
			        new Type14.IDC(),
			        new Type14.IMP(),
                    new Type14.SRC(),
			        new Type14.FCD(),
			        new Type14.HLL(),
			        new Type14.VLL(),
			        new Type14.SLC(),
			        new Type14.THPS(),
			        new Type14.TVPS(),
			        new Type14.CGA(),
			        new Type14.BPX(),
			        new Type14.FGP(),
			        new Type14.SEG(),
			        new Type14.IQM(),
			        new Type14.DAT()
                })
            };

            // GetField is called on the finished profile, so these per-field limits can only be
            // applied after the initializer has assigned FieldValidations. They change the rule
            // instances created just above and no others, and IQM becomes optional with up to five
            // values.
            validations.GetField<Type14.IQM>().Occurrences = new MinMax(0, 5);

            // SEG gets the same zero-to-five range as IQM.
            validations.GetField<Type14.SEG>().Occurrences = new MinMax(0, 5);

            // FGP is the one field made mandatory at field level here: MinMax(1, 6) demands at
            // least one value and at most six.
            validations.GetField<Type14.FGP>().Occurrences = new MinMax(1, 6);

            return validations;
        }

        /// <summary>
        /// Palm records are limited to zero to two with no caller override; unlike the other image
        /// builders, the last rule is DATA rather than DAT.
        /// </summary>
        public static RecordTypeValidation AddPalms(this Serialization.Validation validation)
        {
            var validations = new RecordTypeValidation(Enums.RecordType.Palms)
            {
                Occurrences = new MinMax(0, 2),
                FieldValidations = new FieldValidationDictionary(new FieldValidation[]
                {
                    new Type15.LEN(),
					new Type15.IDC(),
					new Type15.IMP(),
					new Type15.SRC(),
					new Type15.PCD(),
					new Type15.HLL(),
					new Type15.VLL(),
					new Type15.SLC(),
					new Type15.THPS(),
					new Type15.TVPS(),
					new Type15.CGA(),
					new Type15.BPX(),
					new Type15.FGP(),
					new Type15.SHPS(),
					new Type15.SVPS(),
					new Type15.AMP(),
					new Type15.DATA()
                })
            };

            return validations;
        }
    }
}
