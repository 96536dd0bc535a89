using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Services;
using CyvaTro.Efts.Validation.RecordTypes.Type02;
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

        var read = new EftsFile(efts.Serialize());

        Assert.Equal("0502", read.Transaction.VER);
        Assert.Equal("FAUF", read.Transaction.TOT);
        Assert.Equal("PS0120261210120000", read.Transaction.TCN);
        Assert.Equal("DOE,JOHN", read[RecordType.Demographics, 18, 0, 0]);
        Assert.Equal("19800101", read[RecordType.Demographics, 22, 0, 0]);
        Assert.Equal(2, read.RecordCount);
    }

    [Fact]
    public void Fields_AreReachedByNumberMnemonicSubMnemonicAndTypedClass()
    {
        var efts = FauFile.Create();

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
        var efts = FauFile.Create();

        Assert.Equal("FAUF", efts.Transaction.TOT);
        Assert.Equal("0500", efts.Transaction.VER);
        Assert.Equal("USINQ019Z", efts.Transaction.ORI);
        Assert.Equal("WVIAFIS0Z", efts.Transaction.DAI);
        Assert.Equal("NORAM", efts[RecordType.Transaction, "DOM", 0, "NAM"]);
    }

    [Fact]
    public void FileName_ComesFromTheTcn()
    {
        var efts = new EftsFile { Validation = new CyvaTro.Efts.Validation.TransactionTypes.FAUF() };
        efts.Transaction.TCN = "PS0120261210120000";

        new FileNameGenerator().GenerateFileName(efts, ".eft", "out");

        Assert.Equal(Path.Combine("out", "PS0120261210120000.eft"), efts.FileName);
    }

    [Fact]
    public void Cleaner_RemovesFieldsTheRuleSetDoesNotDescribe()
    {
        var efts = FauFile.CreateComplete();
        efts[RecordType.Demographics, 999, 0, 0] = "UNKNOWN";

        new EftsFileCleaner().RemoveUnusedFields(efts);

        Assert.Null(efts[RecordType.Demographics, 999, 0, 0]);
        Assert.Equal("DOE,JOHN", efts["NAM", 0, 0]);
    }
}
