/*
 * Unit tests for the printing helpers that need no printer: how RegionOfInterest chooses a crop
 * rectangle from finger segments, the Nebraska abbreviation fix, the clamping of copy counts,
 * whether a layout's print settings override the general ones, and the MITRE test EFTS resources.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;
using CyvaTro.Models;
using CyvaTro.Printing.Abstract;
using CyvaTro.Printing.CardPrinting.Services;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Extensions;
using CyvaTro.Printing.Models;
using CyvaTro.Printing.Services;
using Xunit;

namespace CyvaTro.Tests.Printing;

public class RegionOfInterestTests
{
    /// <summary>
    /// Every segment is a right thumb; only its rectangle matters to the region.
    /// </summary>
    private static FingerprintSegment Segment(int x, int y, int w, int h) => new() { Position = FingerPosition.RightThumb, Rectangle = new Rectangle(x, y, w, h) };

    [Fact]
    public void Determine_CentresTheTargetOnTheSegments()
    {
        // The segments span 300 to 500 across and 300 to 400 down, centred on (400, 350); a 400 by
        // 300 target centred there starts at (200, 200).
        var region = RegionOfInterest.Determine([Segment(300, 300, 100, 100), Segment(420, 320, 80, 80)], new Size(1000, 1000), new Size(400, 300));

        Assert.Equal(new Rectangle(200, 200, 400, 300), region);
    }

    [Fact]
    public void Determine_WithoutSegments_TakesTheTopLeftTarget()
    {
        // With no segments, the target is anchored at the origin.
        Assert.Equal(new Rectangle(0, 0, 400, 300), RegionOfInterest.Determine([], new Size(1000, 1000), new Size(400, 300)));
    }

    [Theory]
    [InlineData(0, 0, 0, 0)]         // at the top left: shifted right and down, not grown
    [InlineData(950, 950, 600, 700)] // at the bottom right: shifted left and up
    public void Determine_AtAnEdge_ShiftsTheTargetInsideTheImage(int x, int y, int expectedX, int expectedY)
    {
        // A 40 by 40 box at (950, 950) is centred on (970, 970), so the centred target would start
        // at (770, 820) and overrun the 1000 by 1000 image; it is pulled back to (600, 700). At
        // the origin, the negative start becomes (0, 0).
        var region = RegionOfInterest.Determine([Segment(x, y, 40, 40)], new Size(1000, 1000), new Size(400, 300));

        Assert.Equal(new Rectangle(expectedX, expectedY, 400, 300), region);
    }
}

public class AddressFormatServiceTests
{
    [Theory]
    [InlineData("Lincoln, NB 68508", "Lincoln, NE 68508")]
    [InlineData("12 NB Street, Omaha, NE 68102", "12 NB Street, Omaha, NE 68102")] // NB not followed by a postal code
    [InlineData("", "")]
    [InlineData(null, null)]
    public void CorrectNebraskaStateAbbreviation_FixesOnlyTheStateBeforeThePostalCode(string? address, string? expected)
    {
        Assert.Equal(expected, new AddressFormatService().CorrectNebraskaStateAbbreviation(address!));
    }
}

public class PrintingOptionsTests
{
    [Theory]
    [InlineData(0, 1)]
    [InlineData(1000, 255)]
    public void Copies_AreClampedBetweenOneAnd255(int copies, int expected)
    {
        // Out-of-range counts are clamped on assignment: 0 becomes 1, and 1000 becomes 255.
        Assert.Equal(expected, new PrintingOptions { Copies = copies }.Copies);
    }
}

public class SettingsOverrideTests
{
    // CardPrintSettings' constructor creates a PrintSettings, whose background size is a WPF Size (WindowsBase is not
    // on Linux): the check reads only the plain members, so the settings are made without running the constructors.
    private static CardPrintSettings Settings(string printer) =>
        Set((CardPrintSettings)RuntimeHelpers.GetUninitializedObject(typeof(CardPrintSettings)), printer);

    /// <summary>
    /// Sets a few members away from their defaults, so the comparison is not made only between
    /// default values.
    /// </summary>
    private static CardPrintSettings Set(CardPrintSettings s, string printer)
    {
        s.DefaultPrinter = printer;
        s.DefaultTray = "Tray 2";
        s.PrintDate = true;
        s.PrintOffsetX = 3;
        return s;
    }

    /// <summary>
    /// Copies every member that HasOverrides is expected to compare, so a layout built this way
    /// matches the general settings.
    /// </summary>
    private static CardLayoutPrintSettings SameAs(CardPrintSettings s) => new()
    {
        DefaultPrinter = s.DefaultPrinter, DefaultTray = s.DefaultTray, DefaultPaperSize = s.DefaultPaperSize, EmployerPrintOption = s.EmployerPrintOption,
        PrintBackground = s.PrintBackground, PrintDemographics = s.PrintDemographics, PrintDate = s.PrintDate, PrintName = s.PrintName, PrintReason = s.PrintReason,
        PrintSubjectSignature = s.PrintSubjectSignature, PrintOfficialSignature = s.PrintOfficialSignature, SlapRotation = s.SlapRotation,
        PrintOffsetX = s.PrintOffsetX, PrintOffsetY = s.PrintOffsetY, MarginLeft = s.MarginLeft, MarginTop = s.MarginTop, MarginRight = s.MarginRight, MarginBottom = s.MarginBottom,
    };

    [Fact]
    public void HasOverrides_IsFalseWhenTheLayoutRepeatsTheGeneralSettings()
    {
        var settings = Settings("Card printer");

        Assert.False(SameAs(settings).HasOverrides(settings));
    }

    [Theory]
    [InlineData("printer")]
    [InlineData("date")]
    [InlineData("employer")]
    [InlineData("margin")]
    [InlineData("rotation")]
    public void HasOverrides_IsTrueWhenTheLayoutChangesASetting(string change)
    {
        var settings = Settings("Card printer");
        var layout = SameAs(settings);
        // Each case changes one member of the copy, so a true result traces to that member alone.
        switch (change)
        {
            case "printer": layout.DefaultPrinter = "Other printer"; break;
            case "date": layout.PrintDate = !settings.PrintDate; break;
            case "employer": layout.EmployerPrintOption = CyvaTro.Printing.Enums.EmployerPrintOptions.PrintFromSettings; break;
            case "margin": layout.MarginBottom = 0.25; break;
            case "rotation": layout.SlapRotation = 5; break;
        }

        Assert.True(layout.HasOverrides(settings));
    }
}

public class MitreTestEftTests
{
    // MitrePrintEftService prints these; a missing resource ends the MITRE print with "target was not found".
    [Fact]
    public void MitreTestEfts_ShipWithThePrinting_AsTransactionsOfTheirTarget()
    {
        // The aloi and wu resources are complete EFTS files that parse as FAUF transactions, each
        // with its own TCN.
        var aloi = new CyvaTro.Efts.EftsFile(CyvaTro.Printing.Properties.Resources.aloi);
        var wu = new CyvaTro.Efts.EftsFile(CyvaTro.Printing.Properties.Resources.wu);

        Assert.Equal(("FAUF", "MITREALOI"), (aloi.Transaction.TOT, aloi.Transaction.TCN));
        Assert.Equal(("FAUF", "MITREWU"), (wu.Transaction.TOT, wu.Transaction.TCN));
    }
}
