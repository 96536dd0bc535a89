/*
 * Tests EftsFile serialization, record-list bookkeeping, the several ways of reaching a field, the
 * defaults and optional fields a rule set brings, file naming from the TCN, and removal of fields
 * that the rule set does not describe. Records are checked in the serialized text, using the FS,
 * GS, RS and US control characters that separate records, fields, subfields and items.
 */
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Services;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
using System.Text.RegularExpressions;
using Xunit;

namespace CyvaTro.Tests.Efts;

public class EftsFileTests
{
    [Fact]
    public void Serialize_ThenDeserialize_KeepsType1AndType2Fields()
    {
        var efts = new EftsFile();
        efts.Transaction.VER = "0502";
        efts.Transaction.TOT = "FAUF";
        efts.Transaction.TCN = "PS0120261210120000";
        efts[RecordType.Demographics, 18, 0, 0] = "DOE,JOHN";
        efts[RecordType.Demographics, 22, 0, 0] = "19800101";

        // The bytes from Serialize are parsed back. RecordCount 2 counts the Type-1 transaction
        // record plus the Type-2 record.
        var read = new EftsFile(efts.Serialize());

        Assert.Equal("0502", read.Transaction.VER);
        Assert.Equal("FAUF", read.Transaction.TOT);
        Assert.Equal("PS0120261210120000", read.Transaction.TCN);
        Assert.Equal("DOE,JOHN", read[RecordType.Demographics, 18, 0, 0]);
        Assert.Equal("19800101", read[RecordType.Demographics, 22, 0, 0]);
        Assert.Equal(2, read.RecordCount);
    }

    [Fact]
    public void Deserialize_KeepsTheRecordsBeforeARecordTypeItDoesNotRead()
    {
        var efts = new EftsFile();
        efts.Transaction.TOT = "FAUF";
        efts[RecordType.Demographics, 18, 0, 0] = "DOE,JOHN";
        // Latin1 maps each byte to one char and back, so editing the text and calling GetBytes
        // keeps every other byte as written.
        var text = System.Text.Encoding.Latin1.GetString(efts.Serialize());
        // A Type-9 record listed in CNT (1.003) after the Type-2, and written after it
        var cnt = Regex.Match(text, "\u001d1\\.0*3:[^\u001d\u001c]*");
        text = text.Insert(cnt.Index + cnt.Length, "\u001e9\u001f01") + "9.001:20\u001d9.002:01\u001c";

        var read = new EftsFile(System.Text.Encoding.Latin1.GetBytes(text));

        Assert.Equal("DOE,JOHN", read[RecordType.Demographics, 18, 0, 0]);
    }

    [Fact]
    public void Serialize_ListsEachWrittenRecordInTheRecordList()
    {
        var efts = FauFile.Create();
        // One blank 100 by 100 image at 500 ppi, used for all three plain impressions, which
        // yields three Type-14 records.
        var blank = CyvaTro.NBIS.WSQ.FromRawToWsq(new byte[100 * 100], 100, 100, 500);
        foreach (var position in new[] { FingerPosition.PlainBothThumbs, FingerPosition.PlainRightFour, FingerPosition.PlainLeftFour })
            efts.Fingerprints14.SetFingerprintWsq(position, blank, new System.Drawing.Size(100, 100));

        var text = System.Text.Encoding.Latin1.GetString(efts.Serialize());

        // CNT (1.003): "1<US>count<RS>type<US>idc<RS>...", then each record's IDC field (n.002) in the order written
        var cnt = Regex.Match(text, "\u001d1\\.0*3:([^\x1d\x1c]*)").Groups[1].Value.Split('\x1e').Skip(1)
            .Select(entry => entry.Split('\x1f')).Select(pair => (int.Parse(pair[0]), int.Parse(pair[1])));
        // Every n.002 field that follows an FS or a GS, in the order it appears in the text.
        var written = Regex.Matches(text, "[\x1c\x1d](\\d+)\\.002:(\\d+)")
            .Select(m => (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)));
        Assert.Equal(new[] { (2, 0), (14, 1), (14, 2), (14, 3) }, written);
        Assert.Equal(written, cnt);
    }

    [Fact]
    public void Fields_AreReachedByNumberMnemonicSubMnemonicAndTypedClass()
    {
        var efts = FauFile.Create();

        // Writes go through the mnemonic, the Demographic property and the typed class. Reads use
        // the field number, the mnemonic and the DOM subfield.
        efts["NAM", 0, 0] = "DOE,JOHN";
        efts.Demographic.DOB = "19800101";
        efts.SetField<SEX>("M");

        Assert.Equal("DOE,JOHN", efts[RecordType.Demographics, 18].Value);
        Assert.Equal("19800101", efts["DOB", 0, 0]);
        Assert.Equal("M", efts.Demographic.SEX);
        Assert.Equal("EBTS 10.0", efts[RecordType.Transaction, "DOM", 0, "VER"]);
    }

    [Fact]
    public void RuleSet_FillsTheTransactionDefaults()
    {
        // The values come only from the FAUF rule set; nothing is set on the file before these
        // reads.
        var efts = FauFile.Create();

        Assert.Equal("FAUF", efts.Transaction.TOT);
        Assert.Equal("0500", efts.Transaction.VER);
        Assert.Equal("USINQ019Z", efts.Transaction.ORI);
        Assert.Equal("WVIAFIS0Z", efts.Transaction.DAI);
        Assert.Equal("NORAM", efts[RecordType.Transaction, "DOM", 0, "NAM"]);
    }

    [Fact]
    public void ScannerMakeModelSerial_IsWrittenWhereTheRuleSetDescribesIt()
    {
        var scanner = new CyvaTro.Efts.Classes.MakeModelSerialNo { Make = "MAKER", Model = "M1", SerialNo = "42" };
        var efts = FauFile.Create();
        efts.Validation.SetMakeModelSerialNumber(scanner);
        Assert.Equal("MAKER", efts[RecordType.Demographics, "IMA", 0, "MAK"]);

        // The RBN rule set describes no IMA field, so setting the scanner writes nothing and the
        // read returns null.
        var withoutIma = new EftsFile { Validation = new CyvaTro.Efts.Validation.TransactionTypes.RBN() };
        withoutIma.Validation.SetMakeModelSerialNumber(scanner);
        Assert.Null(withoutIma[RecordType.Demographics, "IMA", 0, "MAK"]);
    }

    [Fact]
    public void FileName_ComesFromTheTcn()
    {
        var efts = new EftsFile { Validation = new CyvaTro.Efts.Validation.TransactionTypes.FAUF() };
        efts.Transaction.TCN = "PS0120261210120000";

        // FileName becomes the folder, then the TCN, then the extension.
        new FileNameGenerator().GenerateFileName(efts, ".eft", "out");

        Assert.Equal(Path.Combine("out", "PS0120261210120000.eft"), efts.FileName);
    }

    [Fact]
    public void Cleaner_RemovesFieldsTheRuleSetDoesNotDescribe()
    {
        var efts = FauFile.CreateComplete();
        // Field 999 is not in the rule set, so the cleaner drops it while keeping the described
        // NAM.
        efts[RecordType.Demographics, 999, 0, 0] = "UNKNOWN";

        new EftsFileCleaner().RemoveUnusedFields(efts);

        Assert.Null(efts[RecordType.Demographics, 999, 0, 0]);
        Assert.Equal("DOE,JOHN", efts["NAM", 0, 0]);
    }
}
