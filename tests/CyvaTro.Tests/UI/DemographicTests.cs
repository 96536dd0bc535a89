/*
 * Checks reading driver-licence barcode text into the file. DriversLicenseParser turns the element
 * lines into a card, with element forms chosen by the header's version, and UpdateEftService
 * copies the card into an FAU file's fields. The demographic view model edits the birth date as
 * month and day while keeping the file's year.
 */
using CyvaTro.Abstract;
using CyvaTro.DriversLicense.AAMVA;
using CyvaTro.DriversLicense.AAMVA.Enums;
using CyvaTro.Presentation.Services;
using CyvaTro.Tests.Efts;
using CyvaTro.UI.ViewModel;
using Xunit;

namespace CyvaTro.Tests.UI;

public class DemographicTests
{
    private const string Header = "@\n\x1e\rANSI 636014080002DL00410278ZC03190024";

    [Fact]
    public void CardRead_FillsTheDemographicsOfTheFile()
    {
        // Each element is a three-letter code followed by its value and a newline, and the record
        // ends with a carriage return.
        var text = Header + "DLDAQD1234562\nDCSDOE\nDACJANE\nDADANN\nDBB07041980\nDBC2\nDAYBRO\nDAU069 in\n" +
                   "DAG123 MAIN ST\nDAISACRAMENTO\nDAJCA\nDAK958220000\nDCGUSA\r";
        var efts = FauFile.Create();
        var card = new DriversLicenseParser().Parse(text, Validation.Standard);

        new UpdateEftService(Fake<IEftsFileInfo>.Create(("EftsFile", efts)).Object).UpdateEftFile(card);

        Assert.Equal(("DOE", "JANE", "ANN"), (card.LastName, card.FirstName, card.MiddleName));
        // Street, then city, state and the first five digits of the postal code 958220000.
        Assert.Equal($"123 MAIN ST{Environment.NewLine}SACRAMENTO, CA 95822", card.Address);
        // DBB is month, day, year in this version, so 07041980 becomes 19800704.
        Assert.Equal("19800704", efts["DOB", 0, 0]);
        // DBC 2 becomes F.
        Assert.Equal("F", efts["SEX", 0, 0]);
        // DAU 069 in is 69 inches, 5 ft 9 in, written as 509.
        Assert.Equal("509", efts["HGT", 0, 0]);
        Assert.Equal("BRO", efts["EYE", 0, 0]);
        Assert.StartsWith("DOE,JANE", efts["NAM", 0, 0]);
    }

    [Fact]
    public void OlderVersionsAndCanadianCards_ReadTheirOwnForms()
    {
        var parser = new DriversLicenseParser();

        // Version 1: the name in one element, the date year first, the height as feet and inches, the sex as a letter.
        var v1 = parser.Parse("@\n\x1e\rAAMVA6360000102DL00390187DLDAASMITH,JOHN,PAUL\nDBB19751231\nDAU510\nDBCM\r", Validation.Standard);
        // The version 1 name is split at its commas into last, first and middle.
        Assert.Equal(("SMITH", "JOHN", "PAUL"), (v1.LastName, v1.FirstName, v1.MiddleName));
        Assert.Equal(new DateTime(1975, 12, 31), v1.DateOfBirth);
        Assert.Equal((5, 10), (v1.Height.Feet, v1.Height.Inches));
        Assert.Equal(Sex.Male, v1.Sex);

        // Version 3, Canada: given names together, height in centimetres, the date year first, the sex not given.
        var ca = parser.Parse("@\n\x1e\rANSI 636012030001DL00290150DLDCSTREMBLAY\nDCTMARIE CLAIRE\nDBB19900215\nDAU165 cm\nDBC9\nDCGCAN\r", Validation.Standard);
        Assert.Equal(("MARIE", "CLAIRE"), (ca.FirstName, ca.MiddleName));
        Assert.Equal(new DateTime(1990, 2, 15), ca.DateOfBirth);
        // 165 cm is 64.96 inches, which the test expects as 65.
        Assert.Equal(65, ca.Height.TotalInches);
        Assert.Equal(Sex.Undefined, ca.Sex);
    }

    [Fact]
    public void TextWithoutHeader_IsRefusedUnderStandardValidation_AndReadWithout()
    {
        var parser = new DriversLicenseParser();
        const string text = "DCSDOE\nDACJOHN\nDBB13401980\n";

        Assert.Throws<FormatException>(() => parser.Parse(text, Validation.Standard));
        var card = parser.Parse(text, Validation.None);
        Assert.Equal(("DOE", "JOHN"), (card.LastName, card.FirstName));
        // Month 13 is not a date, so the birth date stays null, and with no DAU the height is
        // zero.
        Assert.Null(card.DateOfBirth);
        Assert.Equal(0, card.Height.TotalInches);
    }

    [Fact]
    public void DemographicDob_ShownAsMonthDay_IsWrittenBackInTheFileForm()
    {
        var efts = FauFile.Create();
        efts["DOB", 0, 0] = "19800101";
        var vm = new DemographicViewModel { EftsFileInfo = Fake<IEftsFileInfo>.Create(("EftsFile", efts)).Object };

        Assert.Equal("Jan 1", vm.DOB);
        // Only month and day change; the year 1980 comes from the file.
        vm.DOB = "Jul 4";

        Assert.Equal("19800704", efts["DOB", 0, 0]);

        efts["DOB", 0, 0] = "19800131";
        // The file's day 31 is replaced along with the month, giving 19800215.
        vm.DOB = "Feb 15";
        Assert.Equal("19800215", efts["DOB", 0, 0]);
    }
}
