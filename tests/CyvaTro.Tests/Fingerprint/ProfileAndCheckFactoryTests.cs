/*
 * Builds small MEF containers from only the named types and checks that the fingerprint factories
 * resolve the right capture profile, display profile and check from whatever exports the catalog
 * holds. Internal types are fetched by full name from the factories' assembly, so each test
 * composes exactly the parts it lists and nothing else from the program.
 */
using System.ComponentModel.Composition.Hosting;
using CyvaTro.Efts.Enums;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Fingerprint.CaptureProfiles;
using CyvaTro.Fingerprint.Checks.Abstract;
using CyvaTro.Fingerprint.Checks.Factories;
using CyvaTro.Fingerprint.Checks.Sequence;
using CyvaTro.Fingerprint.Checks.Sequence.SourceAFIS.Services;
using CyvaTro.Fingerprint.Checks.Services;
using CyvaTro.Fingerprint.DisplayProfiles;
using CyvaTro.Fingerprint.Factory;
using Xunit;

namespace CyvaTro.Tests.Fingerprint;

// The profiles and checks are joined through MEF exports, as the program joins them (over a TypeCatalog here).
public class ProfileAndCheckFactoryTests
{
    /// <summary>
    /// Loads a non-public type by its full name; throwOnError makes a renamed or moved type fail
    /// the test at once instead of yielding null.
    /// </summary>
    private static Type Internal(string name) => typeof(CaptureProfileFactory).Assembly.GetType(name, throwOnError: true)!;

    /// <summary>
    /// The TypeCatalog holds only the given types, so the exports a factory can choose from are
    /// exactly the ones the test passes.
    /// </summary>
    private static CompositionContainer Compose(params Type[] types) => new(new TypeCatalog(types));

    [Fact]
    public void CaptureProfileFactory_PicksTheProfileForTheScannerKind()
    {
        var names = new[] { "FlatAndRolls", "FlatAndRollsTwoFinger", "FlatOnly", "FlatOnlyTwoFinger", "FlatOnlyBothThumbs", "FlatOnlyBothThumbsTwoFinger", "SingleFinger" };
        var types = names.Select(n => Internal("CyvaTro.Fingerprint.CaptureProfiles." + n)).Append(typeof(CaptureProfileFactory)).ToArray();
        var factory = Compose(types).GetExportedValue<ICaptureProfileFactory>();

        // Without the two-finger flag, a slap profile yields the four plain captures in this
        // order: right four, right thumb, left four, left thumb.
        Assert.Equal(new[] { FingerPosition.PlainRightFour, FingerPosition.PlainRightThumb, FingerPosition.PlainLeftFour, FingerPosition.PlainLeftThumb },
            factory.Create(CaptureProfile.Type14Slaps, false).FingerPositions);
        Assert.True(factory.Create(CaptureProfile.Type14Slaps, true).IsTwoFinger);
        Assert.Contains(FingerPosition.PlainBothThumbs, factory.Create(CaptureProfile.Type14SlapsBothThumbs, false).FingerPositions);
        Assert.Contains(FingerPosition.RightThumb, factory.Create(CaptureProfile.Type04, false).FingerPositions);
        // No exported capture profile handles palms, so the factory throws instead of returning a
        // default.
        Assert.Throws<InvalidOperationException>(() => factory.Create(CaptureProfile.Type15Palms, false));
    }

    [Fact]
    public void DisplayProfileFactory_ShowsRollsOnlyForRolledProfiles()
    {
        var types = new[] { "FlatAndRolls", "FlatOnly", "FlatOnlyBothThumbs" }
            .Select(n => Internal("CyvaTro.Fingerprint.DisplayProfiles." + n)).Append(typeof(DisplayProfileFactory)).ToArray();
        var factory = Compose(types).GetExportedValue<IDisplayProfileFactory>();

        Assert.Contains(FingerPosition.LeftLittle, factory.Create(CaptureProfile.Type14).FingerPositions);
        Assert.DoesNotContain(FingerPosition.LeftLittle, factory.Create(CaptureProfile.Type14Slaps).FingerPositions);
        Assert.Contains(FingerPosition.PlainBothThumbs, factory.Create(CaptureProfile.Type14SlapsBothThumbs).FingerPositions);
    }

    [Fact]
    public void CheckFactories_FallBackToTheNullObjects()
    {
        // Only the null objects are exported here, so each factory has nothing else to return.
        using var container = Compose(typeof(AngleCheckFactory), typeof(AngleCheckNull), typeof(HandCheckFactory), typeof(HandCheckNull),
            typeof(QualityFactory), typeof(QualityNull), typeof(SequenceCheckFactory), typeof(SequenceCheckNull));

        Assert.IsType<AngleCheckNull>(container.GetExportedValue<IAngleCheckFactory>().Create());
        Assert.IsType<HandCheckNull>(container.GetExportedValue<IHandCheckFactory>().Create());
        Assert.IsType<QualityNull>(container.GetExportedValue<IQualityFactory>().Create());
        Assert.IsType<SequenceCheckNull>(container.GetExportedValue<ISequenceCheckFactory>().Create());
    }

    [Fact]
    public void SequenceCheckFactory_PrefersTheRealCheck()
    {
        // With both the null sequence check and the SourceAFIS one exported, the factory must pick
        // the latter.
        using var container = Compose(typeof(SequenceCheckFactory), typeof(SequenceCheckNull), typeof(SourceAfisSequenceCheck));

        Assert.IsType<SourceAfisSequenceCheck>(container.GetExportedValue<ISequenceCheckFactory>().Create());
    }
}
