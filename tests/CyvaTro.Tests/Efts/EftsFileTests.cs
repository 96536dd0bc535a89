using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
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
}
