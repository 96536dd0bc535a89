using CyvaTro.Contracts.Enums;
using CyvaTro.Efts.Enums;
using CyvaTro.Lite.EnrollmentTypes;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ValidationFiles;
using Xunit;

namespace CyvaTro.Tests.Kiosk;

public class KioskTests
{
    [Theory]
    [InlineData("ps-roll", true)]
    [InlineData("PS-PRINT", true)]
    [InlineData("sc123456", false)]
    public void PreEnrollmentDataService_RecognisesTheTestCodes(string code, bool isTest)
    {
        Assert.Equal(isTest, PreEnrollmentDataService.IsTestCode(code));
    }

    [Fact]
    public void PreEnrollmentDataService_DemoRollsCaptureRolledPrintsAndPhoto_SlapCapturesSlaps()
    {
        var roll = PreEnrollmentDataService.GetDefaultRoll();
        Assert.Equal(CaptureProfile.Type04, roll.CaptureProfile);
        Assert.Equal("ROLL", roll.TOT);
        Assert.Equal(new[] { DeviceServices.Fingerprint, DeviceServices.Photograph }, roll.RequestedServices);
        Assert.Equal(CaptureProfile.Type14Slaps, PreEnrollmentDataService.GetDefaultSlap().CaptureProfile);
    }

    [Fact]
    public void KioskEnrollmentType_IsAPrintOfLiveScannedRolls_ValidatedByPrint()
    {
        var kiosk = new CyvaTro.Lite.EnrollmentTypes.Kiosk();
        var mode = kiosk.EnrollmentModes.Single();

        Assert.Equal(("PRINT", "CYVATRO", "CYVATRO"), (kiosk.TOT, kiosk.ORI, kiosk.DAI));
        Assert.Equal(new[] { "PRINT" }, kiosk.DefaultTOTs);
        Assert.True(mode.CanCapture(CaptureProfile.Type04));
        Assert.False(mode.CanCapture(CaptureProfile.Type14Slaps));
        Assert.True(mode.CanCapture(CaptureDevice.LiveScan));
        Assert.False(mode.CanCapture(CaptureDevice.CardScan));
        Assert.IsType<PRINT>(kiosk.TotValidation);
    }

    [Fact]
    public void PrintValidation_HasTheTransactionRecordAndTheType2LengthField()
    {
        var validation = new PRINT();

        Assert.Contains(validation.RecordTypeValidations, x => x.RecordType == RecordType.Transaction);
        var demographics = Assert.Single(validation.RecordTypeValidations, x => x.RecordType == RecordType.Demographics);
        Assert.IsType<CyvaTro.Efts.Validation.RecordTypes.Type02.LEN>(demographics.FieldValidations["LEN"]);
    }
}
