using System.ComponentModel.Composition.Hosting;
using System.Text;
using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Signatures.Topaz.Services;
using Xunit;

namespace CyvaTro.Tests.SignaturePhoto;

public class TopazSignatureTests
{
    // Two strokes as the pad writes them: points, strokes, "x y" per point, first point of each stroke.
    private static readonly string SigString = Hex("3\r\n2\r\n10 1000\r\n20 990\r\n30 980\r\n0\r\n2\r\n");

    private static string Hex(string text) => Convert.ToHexString(Encoding.ASCII.GetBytes(text));

    [Fact]
    public void GetVector_WritesType8PointsWithStrokeEnds()
    {
        // The three points are (10, 1000), (20, 990) and (30, 980). Strokes start at points 0 and
        // 2, so the first stroke has two points and the second has one.
        var vector = new TopazSignatureConverter().GetVector(SigString);

        // x doubled, y flipped against 1130 and doubled, 254 between points, 255 at each stroke end
        Assert.Equal(new byte[] { 0, 20, 1, 4, 254, 0, 40, 1, 24, 255, 0, 60, 1, 44, 255 }, vector);
    }

    [Fact]
    public void GetSignature_ThenGetVector_GivesTheSameVector()
    {
        var converter = new TopazSignatureConverter();
        var vector = converter.GetVector(SigString);

        // Converting back to a SigString and reading it again must give the same bytes.
        Assert.Equal(vector, converter.GetVector(converter.GetSignature(vector)));
    }

    [Fact]
    public void Conversion_OfMissingOrBrokenData_GivesNothing()
    {
        var converter = new TopazSignatureConverter();

        // A null vector, or one with no stroke end, gives an empty string. An empty SigString
        // gives null, not an empty array.
        Assert.Equal(string.Empty, converter.GetSignature(null));
        Assert.Equal(string.Empty, converter.GetSignature(new byte[] { 0, 20, 1, 4 }));
        Assert.Null(converter.GetVector(string.Empty));
    }

    [Fact]
    public void StartInitialization_GivesEftsFileTheTopazDecryption_ThatReadsALegacySigString()
    {
        var initializationType = typeof(TopazSignatureDecrypt).Assembly.GetType("CyvaTro.Signatures.Topaz.Services.TopazSignatureDecryptInitialization");
        using var container = new CompositionContainer(new TypeCatalog(typeof(TopazSignatureDecrypt), initializationType));

        var initialization = Assert.Single(container.GetExportedValues<IInitialization>());
        // SignatureDecryption is static on EftsFile, so the value set here stays in place for
        // every later test in the run.
        initialization.ExecuteAsync().Wait();

        Assert.True(initialization.OperationSuccessful);
        Assert.IsType<TopazSignatureDecrypt>(EftsFile.SignatureDecryption);
        // strokes and points come back through the SDK's members reached by reflection
        var vector = EftsFile.SignatureDecryption.Decrypt(SigString);
        // 15 bytes means three points of five bytes each.
        Assert.Equal(15, vector.Length);
        Assert.Equal(new byte[] { 254, 255, 255 }, new[] { vector[4], vector[9], vector[14] });
        // x doubled, y flipped against the lowest point and doubled
        Assert.Equal(new byte[] { 0, 20, 0, 0, 254, 0, 40, 0, 20, 255, 0, 60, 0, 40, 255 }, vector);
    }
}
