/*
 * Holds the integer field numbers used as keys into a record's fields, such as IRecord's
 * dictionary and its field-number indexers. The constants are grouped by a T prefix that matches
 * the RecordType value of the record they belong to. A number is unique only within one record
 * type, so the same value names different fields in different types: 3 is T4_IMP, T10_IMT, T16_UDI
 * and T20_UDI alike. A constant whose prefix does not match the record being read addresses some
 * other field of that record instead of failing.
 */
namespace CyvaTro.Efts.Typed
{
	public static class FieldNumbers
	{
		/// <summary>
		/// Type 1 numbers address only the RecordType.Transaction record.
		/// </summary>
		public const int T1_VER = 2;
		public const int T1_TOT = 4;
		public const int T1_DAT = 5;
		public const int T1_PRY = 6;
		public const int T1_DAI = 7;
		public const int T1_ORI = 8;
		public const int T1_TCN = 9;
		public const int T1_TCR = 10;
		public const int T1_NSR = 11;
		public const int T1_NTR = 12;
		public const int T1_TCD = 90;

		/// <summary>
		/// The Type 2 record keeps its length and IDC in fields 1 and 2, which carry the same names
		/// as the IRecord LEN and IDC properties.
		/// </summary>
		public const int T2_LEN = 1;
		public const int T2_IDC = 2;
		public const int T2_RET = 5;
		public const int T2_ATN = 6;
		public const int T2_SCO = 7;
		public const int T2_OCA = 9;
		public const int T2_FBI = 14;
		public const int T2_SID = 15;
		public const int T2_SOC = 16;
		public const int T2_MNU = 17;
		public const int T2_NAM = 18;
		/// <summary>
		/// Also used as NMLS.FirstName and FINRA.FIRST_NAME.
		/// </summary>
		public const int T2_AKA = 19;
		public const int T2_POB = 20;
		public const int T2_CTZ = 21;
		public const int T2_DOB = 22;
		public const int T2_SEX = 24;
		public const int T2_RAC = 25;
		public const int T2_SMT = 26;
		public const int T2_HGT = 27;
		public const int T2_WGT = 29;
		public const int T2_EYE = 31;
		public const int T2_HAI = 32;
		public const int T2_PHT = 36;
		public const int T2_RFP = 37;
		public const int T2_DPR = 38;
		public const int T2_EAD = 39;
		public const int T2_OCP = 40;
		public const int T2_RES = 41;
		public const int T2_TSR = 43;
		public const int T2_ICO = 56;
		public const int T2_SRF = 59;
		public const int T2_MSG = 60;
		public const int T2_IMA = 67;
		public const int T2_RAP = 70;
		public const int T2_CRI = 73;
		public const int T2_ERS = 75;
		public const int T2_AMP = 84;
		public const int T2_CRN = 85;
		public const int T2_TAA = 87;
		public const int T2_RPR = 96;
		public const int T2_NDR = 98;

		/// <summary>
		/// Type 2 numbers from 801 upward are plain keys like the lower numbers; this class gives
		/// them no separate handling.
		/// </summary>
		public const int T2_EMAIL = 801;
		public const int T2_PHONE = 802;
		public const int T2_STATION = 806;
		public const int T2_TECHNICIAN_ERROR = 823;
		public const int T2_COLLECTOR = 824;
		public const int T2_IDENTIFICATION_AUTHORITY = 826;
		public const int T2_IDENTIFICATION_TYPE = 827;
		public const int T2_IDENTIFICATION_NUMBER = 828;
		public const int T2_IDENTIFICATION_EXPIRY = 829;
		/// <summary>
		/// 20211213 Was T2_CUSTOM1 = 800.
		/// </summary>
		public const int T2_FINRA_BARCODE = 901;
		/// <summary>
		/// Field 901 has two names in this class, the constant just above and another one further
		/// down, so both cannot be case labels in the same switch.
		/// </summary>
		public const int T2_FINRA_APPLICANTCRD = 902;
		public const int T2_FINRA_FIRM_CRD = 903;
		public const int T2_FINRA_LASTNAME = 904;
		public const int T2_FINRA_FIRSTNAME = 905;
		public const int T2_FINRA_MIDDLENAME = 906;
		/// <summary>
		/// 20211215
		/// </summary>
		public const int T2_FINRA_FIRM_NAME = 907;
		public const int T2_FINRA_FIRM_LINE1 = 908;
		public const int T2_FINRA_FIRM_LINE2 = 909;
		public const int T2_FINRA_FIRM_CITY = 910;
		public const int T2_FINRA_FIRM_STATE = 911;
		public const int T2_FINRA_FIRM_COUNTRY = 912;
		public const int T2_FINRA_FIRM_POSTAL = 913;
		/// <summary>
		/// 20211213 Was T2_CUSTOM1 = 800.
		/// </summary>
		public const int T2_NMLS_ID = 901;
		/// <summary>
		/// 20211214 Was T2_CUSTOM121 = 860;
		/// </summary>
		public const int T2_NMLS_FIELDPRINT = 981; // Mandatory base64 PNG image data

		/// <summary>
		/// The 2000-range Type 2 numbers are not contiguous (2015, 2020, 2035 and so on), so code
		/// must not walk a numeric range expecting a field at every number.
		/// </summary>
		public const int T2_RBXD = 2015;
		public const int T2_RBR = 2020;
		public const int T2_EVI = 2035;
		public const int T2_ESI = 2037;
		public const int T2_RBMI = 2039;
		public const int T2_RBT = 2040;
		public const int T2_RBSI = 2048;
		public const int T2_RBNF = 2062;
		public const int T2_RBOO = 2063;
		public const int T2_RBUD = 2064;
		public const int T2_RBC = 2065;
		public const int T2_RBDI = 2067;
		public const int T2_RBATN = 2070;
		/// <summary>
		/// 20211216 Was T2_CUSTOM171 = 880;
		/// </summary>
		public const int T2_RBST = 2071;

		/// <summary>
		/// Type 4 (RecordType.FingerprintsType4) numbers; HLL and VLL at 6 and 7 recur with the
		/// same numbers in Types 8 and 10.
		/// </summary>
		public const int T4_IMP = 3;
		public const int T4_ISR = 5;
		public const int T4_HLL = 6;
		public const int T4_VLL = 7;
		public const int T4_GCA = 8;

		/// <summary>
		/// Type 8 (RecordType.Signature) numbers; T8_ISR shares 5 with T4_ISR, so only the record
		/// type tells them apart.
		/// </summary>
		public const int T8_SRT = 4;
		public const int T8_ISR = 5;
		public const int T8_HLL = 6;
		public const int T8_VLL = 7;

		/// <summary>
		/// Type 10 (RecordType.Photograph) numbers run from 3 to 12, then jump to 20, 21, 22 and
		/// 40.
		/// </summary>
		public const int T10_IMT = 3;
		public const int T10_SRC = 4;
		public const int T10_PHD = 5;
		public const int T10_HLL = 6;
		public const int T10_VLL = 7;
		public const int T10_SLC = 8;
		public const int T10_THPS = 9;
		public const int T10_TVPS = 10;
		public const int T10_CGA = 11;
		public const int T10_CSP = 12;
		public const int T10_POS = 20;
		public const int T10_POA = 21;
		public const int T10_PXS = 22;
		public const int T10_SMT = 40;

		/// <summary>
		/// Type 14 (RecordType.FingerprintsType14) numbers; 11 to 13 and 21 to 22 recur in Type 15
		/// with matching suffixes.
		/// </summary>
		public const int T14_IMP = 3;
		public const int T14_FCD = 5;
		public const int T14_CGA = 11;
		public const int T14_BPX = 12;
		public const int T14_FGP = 13;
		public const int T14_SEG = 21;
		public const int T14_IQM = 22;

		/// <summary>
		/// Type 15 (RecordType.Palms) numbers; COM at 20 also appears in Types 16 and 20.
		/// </summary>
		public const int T15_IMP = 3;
		public const int T15_PCD = 5;
		public const int T15_CGA = 11;
		public const int T15_BPX = 12;
		public const int T15_FGP = 13;
		public const int T15_SHPS = 16;
		public const int T15_SVPS = 17;
		public const int T15_COM = 20;
		public const int T15_SEG = 21;
		public const int T15_IQM = 22;

		/// <summary>
		/// Type 16 (RecordType.UserDefined) and Type 20 (RecordType.SourceRepresentation) use
		/// identical numbers for every suffix, from UDI at 3 to COM at 20.
		/// </summary>
		public const int T16_UDI = 3;
		public const int T16_UTD = 5;
		public const int T16_CGA = 11;
		public const int T16_BPX = 12;
		public const int T16_CSP = 13;
		public const int T16_SHPS = 16;
		public const int T16_SVPS = 17;
		public const int T16_COM = 20;

		/// <summary>
		/// Type 17 (RecordType.Irises) numbers; T17_ICD at 5 takes the slot where other image types
		/// put FCD, PCD or UTD.
		/// </summary>
		public const int T17_IMP = 3;
		public const int T17_ICD = 5;
		public const int T17_CGA = 11;
		public const int T17_BPX = 12;
		public const int T17_FGP = 13;

		public const int T20_UDI = 3;
		public const int T20_UTD = 5;
		public const int T20_CGA = 11;
		public const int T20_BPX = 12;
		public const int T20_CSP = 13;
		public const int T20_SHPS = 16;
		public const int T20_SVPS = 17;
		public const int T20_COM = 20;
	}
}
