/*
 * Builds EFTS files for the federal applicant transaction that the validation tests start from.
 * CreateComplete takes the bare file from Create, fills the fields the rule set checks and adds
 * the three plain slaps. A test can then change one value and look for that rule's message.
 */
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Validation.TransactionTypes;

namespace CyvaTro.Tests.Efts;

/// <summary>A federal applicant (FAUF) transaction as the program builds it: the rule set first, then the records.</summary>
internal static class FauFile
{
    public static EftsFile Create()
    {
        var efts = new EftsFile();
        efts.Validation = new FAUF();
        efts.Close();
        efts.Transactions.AddRecord();
        efts.Demographics.AddRecord();
        return efts;
    }

    public static EftsFile CreateComplete()
    {
        var efts = Create();
        // The processing date is today, so checks that depend on the current day pass whenever the
        // tests run.
        foreach (var (field, value) in new[] { ("RET", "N"), ("CRI", "USINQ019Z"), ("NAM", "DOE,JOHN"), ("POB", "CA"), ("DOB", "19800101"),
                     ("SEX", "M"), ("RAC", "W"), ("HGT", "511"), ("WGT", "180"), ("EYE", "BRO"), ("HAI", "BRO"), ("RFP", "EMPLOYMENT"),
                     ("DPR", DateTime.Today.ToString("yyyyMMdd")) })
            efts[field, 0, 0] = value;
        var blank = CyvaTro.NBIS.WSQ.FromRawToWsq(new byte[100 * 100], 100, 100, 500);
        foreach (var position in new[] { FingerPosition.PlainRightFour, FingerPosition.PlainLeftFour, FingerPosition.PlainBothThumbs })
            efts.Fingerprints14.SetFingerprintWsq(position, blank, new System.Drawing.Size(100, 100));
        return efts;
    }
}
