/*
 * Checks kiosk pieces that run without a backend: test-code recognition and demo requests from
 * PreEnrollmentDataService, the Kiosk enrollment type and its PRINT validation, modal button
 * answers, and the Workflow that strings step view models together. The last test reads the
 * consent and disclaimer texts from disk to prove they are deployed with the program.
 */
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models;
using CyvaTro.Efts.Enums;
using CyvaTro.Lite.Concrete.Events;
using CyvaTro.Lite.EnrollmentTypes;
using CyvaTro.Lite.Enums;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.Models;
using CyvaTro.Lite.Models.Modals;
using CyvaTro.Lite.Services;
using CyvaTro.Lite.ValidationFiles;
using CyvaTro.Lite.ViewModel.Core;
using Xunit;

namespace CyvaTro.Tests.Kiosk;

public class KioskTests
{
    /// <summary>
    /// Matching ignores case: lower-case ps-roll counts as a test code, while an ordinary
    /// registration code does not.
    /// </summary>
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
        // The demo roll asks for rolled Type04 prints under TOT ROLL, with fingerprint and
        // photograph services in that order; the demo slap uses the slap profile.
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
        // Single throws unless the kiosk has exactly one enrollment mode.
        var mode = kiosk.EnrollmentModes.Single();

        Assert.Equal(("PRINT", "CYVATRO", "CYVATRO"), (kiosk.TOT, kiosk.ORI, kiosk.DAI));
        Assert.Equal(new[] { "PRINT" }, kiosk.DefaultTOTs);
        // The mode accepts rolled Type04 captures from a live scanner; slaps and card scans are
        // refused.
        Assert.True(mode.CanCapture(CaptureProfile.Type04));
        Assert.False(mode.CanCapture(CaptureProfile.Type14Slaps));
        Assert.True(mode.CanCapture(CaptureDevice.LiveScan));
        Assert.False(mode.CanCapture(CaptureDevice.CardScan));
        Assert.IsType<PRINT>(kiosk.TotValidation);
    }

    [Fact]
    public void ModalButton_AnswersAsItsType_UnlessGivenAValue()
    {
        // Builds the answer of every button type given no explicit value, so a new enum member
        // with a different answer makes the dictionaries differ.
        var answers = Enum.GetValues<ModalButtonTypes>().ToDictionary(x => x, x => new ModalButton(x).Value);

        Assert.Equal(new Dictionary<ModalButtonTypes, bool?>
        {
            [ModalButtonTypes.Accept] = true, [ModalButtonTypes.Ok] = true, [ModalButtonTypes.Yes] = true,
            [ModalButtonTypes.Cancel] = false, [ModalButtonTypes.No] = false, [ModalButtonTypes.Fail] = false,
            [ModalButtonTypes.Retry] = null, [ModalButtonTypes.Close] = null
        }, answers);
        // An explicit value overrides the type's default: Retry, normally null, answers true.
        Assert.True(new ModalButton(ModalButtonTypes.Retry, true).Value);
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

public class KioskWorkflowTests
{
    // The step controls are WPF view models (they don't load here), so the workflow is joined over bare steps.
    [Fact]
    public void Workflow_StartsOnTheFirstStep_AndPassesStepUpdatesAndNavigationOn()
    {
        var steps = new[] { new StepViewModel { Name = "Annotation" }, new StepViewModel { Name = "Disclaimer" } };
        var workflow = new Workflow<FingerprintResult>(steps);
        var updated = new List<object>();
        var navigations = new List<bool>();
        workflow.WorkflowUpdated += (sender, _) => updated.Add(sender);
        workflow.RequestNavigate += (_, e) => navigations.Add(e.IsForward);

        // After construction the first step is both active and visited; the second is not.
        Assert.Equal(new[] { true, false }, steps.Select(x => x.IsActive && x.Visited));

        // The step raises the event with a null sender, yet the workflow reports the step itself
        // as sender, so listeners learn which step changed.
        steps[1].OnControlUpdated(null, EventArgs.Empty);
        // A step's navigation request passes through with its direction intact.
        steps[0].OnRequestNavigate(null, new ServiceNavigationEventArgs(true));
        Assert.Equal(new object[] { steps[1] }, updated);
        Assert.Equal(new[] { true }, navigations);
    }

    // The paths as Resources.BiometricConsentStep_DisclaimerPath and DisclaimerStepViewModel name them.
    [Fact]
    public void ConsentAndDisclaimerTexts_ShipWithTheProgram_AtThePathsTheStepsName()
    {
        // The licence text keeps a {0} placeholder; the disclaimer paths have a leading slash and
        // no extension, as the steps give them.
        Assert.Contains("{0}", FileHelpers.ReadMarkdownFile("UI/Assets/END_USER_LICENSE_AGREEMENT.txt"));
        Assert.Contains("Privacy Rights Notice", FileHelpers.ReadMarkdownFile("/Assets/Disclaimers/Disclaimer"));
        Assert.Contains("Departmental Order", FileHelpers.ReadMarkdownFile("/Assets/Disclaimers/DisclaimerDO"));
    }
}
