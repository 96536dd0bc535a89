/*
 * Checks how SignPad reads its device entry. The pad type id picks the model, connection type 1 is
 * WinUSB, and a fast connection is WinUSB or pad type 1. An id outside the known ones throws.
 */
using CyvaTro.Libraries.Signotec.Models;
using signotec.STPadLibNet;
using Xunit;

namespace CyvaTro.Tests.SignaturePhoto;

public class SignPadTests
{
    /// <summary>
    /// Device 0 is a spare entry, so the pad under test sits at index 1.
    /// </summary>
    private static SignPad Pad(int connectionType, int padType) =>
        new(new STPadLibControl((0, 0, "spare"), (connectionType, padType, "0815")), 1);

    [Theory]
    [InlineData(2, SignPad.PadModelEnum.Sigma)]
    [InlineData(12, SignPad.PadModelEnum.Omega)]
    [InlineData(15, SignPad.PadModelEnum.Gamma)]
    [InlineData(23, SignPad.PadModelEnum.Delta)]
    [InlineData(31, SignPad.PadModelEnum.Alpha)]
    public void PadModel_FollowsTheTypeId(int padType, SignPad.PadModelEnum model)
    {
        Assert.Equal(model, Pad(0, padType).PadModel);
    }

    [Fact]
    public void FastConnection_IsWinUsbOrASigmaPad()
    {
        Assert.Equal(SignPad.ConnectionTypeEnum.WinUSB, Pad(1, 11).ConnectionType);
        Assert.True(Pad(1, 11).FastConnection);
        Assert.True(Pad(0, 1).FastConnection);
        Assert.False(Pad(0, 11).FastConnection);
    }

    [Fact]
    public void UnknownTypeId_IsNotSupported()
    {
        Assert.Throws<NotSupportedException>(() => Pad(0, 40).PadModel);
    }
}
