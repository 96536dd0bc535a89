/*
 * Composes the printing services over MEF with fake card layouts, printers and print-setting
 * overrides, and checks how each one picks among its exports. CardLayoutService reconciles the
 * saved layout list in FingerprintCardFormsSettings with the exported layouts when it is first
 * resolved. The factories choose a real export over a null object, and the MITRE dialog view model
 * maps its choices to card layouts.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Runtime.CompilerServices;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Models;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Enums;
using CyvaTro.Printing.Factory;
using CyvaTro.Printing.Models;
using CyvaTro.Printing.Services;
using CyvaTro.Printing.ViewModels;
using Xunit;

namespace CyvaTro.Tests.Printing;

/// <summary>
/// Every fake layout gets the same fixed size and flags, so the tests differ only in CardName and,
/// where overridden, ScanVisible.
/// </summary>
public abstract class FakeLayout : ICardLayout
{
    public abstract string CardName { get; }
    public int Order => 0;
    public float CardWidth => 8;
    public float CardHeight => 8;
    public virtual bool ScanVisible => true;
    public virtual bool PrintVisible { get; set; } = true;
    public bool IsTransactionTypeSpecific => false;
    public List<string> TypeOfTransactions => null!;
    public CaptureProfile[]? CaptureProfiles => null;
}

[Export(typeof(ICardLayout))] public class FakeFd258 : FakeLayout { public override string CardName => "FD258"; }
[Export(typeof(ICardLayout))] public class FakeSf87 : FakeLayout { public override string CardName => "SF87"; }
/// <summary>
/// ScanVisible false keeps this layout out of the scanning list while it stays in the printing
/// list.
/// </summary>
[Export(typeof(ICardLayout))] public class FakePhotograph : FakeLayout { public override string CardName => "Photograph"; public override bool ScanVisible => false; }
/// <summary>
/// Shares the FD258 card name with FakeFd258; the service rejects this when that name is listed.
/// </summary>
[Export(typeof(ICardLayout))] public class FakeFd258Again : FakeLayout { public override string CardName => "FD258"; }

// The card layout service is composed over MEF with the settings and the layouts, as the program joins them.
public class CardLayoutServiceTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own empty settings folder and no
    /// saved list leaks between tests.
    /// </summary>
    public CardLayoutServiceTests() =>
        SettingsBase<FingerprintCardFormsSettings>.SettingsFolder = Path.Combine(Path.GetTempPath(), "cyvatro-printing-tests", Guid.NewGuid().ToString("N"));

    private static CompositionContainer Compose(params Type[] layouts) =>
        new(new TypeCatalog(layouts.Concat([typeof(CardLayoutService), typeof(FingerprintCardFormsSettings)])));

    [Fact]
    public void OnStart_ListsEachLayoutEnabled_SortedByName_AndSavesTheList()
    {
        var container = Compose(typeof(FakeSf87), typeof(FakeFd258), typeof(FakePhotograph));
        // Resolving the service runs its start-up reconciliation; the returned value itself is not
        // needed.
        container.GetExportedValue<ICardLayoutService>();
        var settings = container.GetExportedValue<FingerprintCardFormsSettings>();

        Assert.Equal(["FD258", "Photograph", "SF87"], settings.PrintingLayouts.Select(x => x.Name));
        Assert.Equal(["FD258", "SF87"], settings.ScanningLayouts.Select(x => x.Name));
        Assert.All(settings.PrintingLayouts, x => Assert.True(x.Enabled));
        // A fresh settings object reads the saved file, proving that the list was written out.
        Assert.Equal(["FD258", "Photograph", "SF87"], new FingerprintCardFormsSettings().PrintingLayouts.Select(x => x.Name));
    }

    [Fact]
    public void OnStart_KeepsTheChoicesMade_DropsLayoutsGone_AndFiltersByThem()
    {
        // Seeds a saved list before composing: SF87 disabled, plus a layout that is no longer
        // exported.
        new FingerprintCardFormsSettings { PrintingLayouts = [new("SF87", false), new("Old form", true)] }.Save();
        var service = Compose(typeof(FakeSf87), typeof(FakeFd258)).GetExportedValue<ICardLayoutService>();
        var settings = new FingerprintCardFormsSettings();

        // The vanished layout is dropped and FD258 is added; SF87 stays listed, and the predicate
        // below shows it kept its disabled choice.
        Assert.Equal(["FD258", "SF87"], settings.PrintingLayouts.Select(x => x.Name));
        Assert.True(service.PrintLayoutFilteringPredicate(new FakeFd258()));
        Assert.False(service.PrintLayoutFilteringPredicate(new FakeSf87()));
        Assert.False(service.PrintLayoutFilteringPredicate(new FakePhotograph())); // not listed
    }

    [Fact]
    public void OnStart_TwoLayoutsWithOneListedCardName_Fail()
    {
        new FingerprintCardFormsSettings { PrintingLayouts = [new("FD258", true)] }.Save();
        var container = Compose(typeof(FakeFd258), typeof(FakeFd258Again));

        // MEF wraps the service's failure, so any exception type is accepted and the message is
        // searched in ToString, which includes inner exceptions.
        var error = Assert.ThrowsAny<Exception>(() => container.GetExportedValue<ICardLayoutService>());
        Assert.Contains("Found multiple card layouts with CardName: FD258", error.ToString());
    }
}

/// <summary>
/// The metadata IsNullObject false marks this as the printer that CardPrintingFactory prefers over
/// CardPrintingNull.
/// </summary>
[Export(typeof(ICardPrintService)), ExportMetadata("IsNullObject", false)]
public class FakeCardPrinter : ICardPrintService
{
    public Task PrintAsync(EftsFile efts) => Task.CompletedTask;
    public Task<System.Drawing.Bitmap> GenerateAsync(EftsFile efts) => Task.FromResult<System.Drawing.Bitmap>(null!);
    public PrintingOptions PrintingOptions { get; set; } = new();
    public bool IsNullObject => false;
}

public class CardPrintingFactoryTests
{
    private static ICardPrintService Create(params Type[] printers) =>
        new CompositionContainer(new TypeCatalog(printers.Append(typeof(CardPrintingFactory)))).GetExportedValue<ICardPrintingFactory>().Create();

    [Fact]
    public void Create_PrefersTheCardPrinter_ElseTheNullPrinter()
    {
        Assert.IsType<FakeCardPrinter>(Create(typeof(CardPrintingNull), typeof(FakeCardPrinter)));
        Assert.IsType<CardPrintingNull>(Create(typeof(CardPrintingNull)));
        // With no printer exported at all, the factory throws instead of returning null.
        Assert.Throws<InvalidOperationException>(() => Create());
    }
}

[Export(typeof(ICardLayout))] public class FakeCalibrateTarget : FakeLayout { public override string CardName => "Calibrate Test Target"; }

// The MITRE print dialog's choice decides what MitrePrint prints and on which card.
public class MitrePrintChoiceTests
{
    private static MitrePrintDialogViewModel ViewModel(params ICardLayout[] layouts) =>
        new((CardPrintSettings)RuntimeHelpers.GetUninitializedObject(typeof(CardPrintSettings)), layouts, null!); // see SettingsOverrideTests

    [Fact]
    public void TheAloiAndWuFilesPrintOnTheFd258Card_TheTargetsOnTheirOwnLayouts()
    {
        var viewModel = ViewModel(new FakeSf87(), new FakeFd258(), new FakeCalibrateTarget());

        // The keys come in this order: the two MITRE files, then the calibration target; SF87 is
        // not offered.
        Assert.Equal(["Aloi", "Wu", "Calibrate Test Target"], viewModel.CardTypes.Keys);

        viewModel.SelectedCardTypeKey = "Wu";
        Assert.Equal(MitrePrintOptions.Wu, viewModel.MitrePrintOptions);
        // The Wu file prints on the FD258 layout.
        Assert.IsType<FakeFd258>(viewModel.PrintingOptions.FrontCardLayout);

        viewModel.SelectedCardTypeKey = "Calibrate Test Target";
        Assert.Equal(MitrePrintOptions.Calibrate, viewModel.MitrePrintOptions);
        // The calibration choice prints on its own layout.
        Assert.IsType<FakeCalibrateTarget>(viewModel.PrintingOptions.FrontCardLayout);
    }

    [Fact]
    public void WithoutTheFd258Layout_TheChoiceFails()
    {
        // Reading CardTypes looks up the FD258 layout and throws when it is absent.
        Assert.Throws<KeyNotFoundException>(() => ViewModel(new FakeSf87()).CardTypes);
    }
}

/// <summary>
/// The TOT metadata ties this override to FAUF transactions.
/// </summary>
[Export(typeof(IPrintSettingsOverride)), ExportMetadata("TOT", "FAUF"), ExportMetadata("IsNullObject", false)]
public class FakeFaufOverride : IPrintSettingsOverride
{
    public void OverrideSettings(PrintCardViewModel viewModel) { }
}

public class PrintSettingsOverrideFactoryTests
{
    [Fact]
    public void Create_TakesTheOverrideOfTheTot_ElseTheNullOverride()
    {
        var factory = new CompositionContainer(new TypeCatalog(typeof(PrintSettingsOverrideNull), typeof(FakeFaufOverride), typeof(PrintSettingsOverrideFactory)))
            .GetExportedValue<IPrintSettingsOverrideFactory>();

        Assert.IsType<FakeFaufOverride>(factory.Create("FAUF"));
        // A TOT with no exported override, or no TOT at all, yields the null override.
        Assert.IsType<PrintSettingsOverrideNull>(factory.Create("MAP"));
        Assert.IsType<PrintSettingsOverrideNull>(factory.Create());
    }
}
