/*
 * Tests the code tables and their allowable values, reading a fixed-width validation file with
 * column positions, casing and a row filter, and the name and address parsers on their different
 * input forms.
 */
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Tables;
using CyvaTro.Efts.Validation.AllowableValues;
using CyvaTro.Efts.Validation.Models;
using CyvaTro.Efts.Validation.Services;
using CyvaTro.Efts.Validation.Tables;
using Xunit;

namespace CyvaTro.Tests.Efts;

public class TablesAndParsingTests
{
    [Fact]
    public void CodeTables_GiveTheCodesAndTheirTexts()
    {
        var placeOfBirth = PlaceOfBirthTable.List.ToValidationValues(required: true);

        Assert.Equal("California", PlaceOfBirthTable.List["CA"]);
        Assert.Equal("California", placeOfBirth.AllowableValueCollection["CA"].Description);
        Assert.Equal("Brown", EyeColorTable.List["BRO"]);
        Assert.Equal("Brown", new EYE_Values().AllowableValueCollection["BRO"].Description);
        Assert.Equal("Male", SexTable.List["M"]);
    }

    [Fact]
    public void ValidationFile_GivesTheFilteredFixedWidthColumns()
    {
        // A unique configuration name gives a folder of its own under "Validation Files", which
        // the finally block deletes.
        var configuration = "test-" + Guid.NewGuid().ToString("N");
        var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Validation Files", configuration);
        Directory.CreateDirectory(folder);
        // Columns run 0–3 for the code, 6–18 for the name and 20 for the flag. The header row and
        // AB02 fail the Y filter, and the second AB01 is a duplicate, so one value is left.
        File.WriteAllLines(Path.Combine(folder, "agencies.txt"),
            ["CODE  NAME          T", "AB01  FIRST AGENCY  Y", "AB02  SECOND AGENCY N", "AB01  FIRST AGENCY  Y"]);
        try
        {
            var values = new ValidationFileService(configuration).GetAllowableValues("agencies.txt",
                [new TablePosition { Start = 0, Length = 4 }, new TablePosition { Start = 6, Length = 13, Casing = "title" }],
                new TableFilter { Column = 20, Value = "Y" });

            var line = Assert.Single(values);
            Assert.Equal("AB01", line.Key);
            // The 13-character name slice is "FIRST AGENCY " with a trailing space. Title casing
            // and trimming turn it into "First Agency".
            Assert.Equal("First Agency", line.Description);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void Names_AreParsedInBothOrders()
    {
        // The comma form keeps the input's upper case and splits off JR as the suffix. The plain
        // form keeps mixed case and takes the last word as the last name.
        var commaForm = new NameParse().Parse("DOE,JOHN ALAN JR");
        var plainForm = new NameParse().Parse("John Alan Doe");

        Assert.Equal(("DOE", "JOHN", "ALAN", "JR"), (commaForm.Last, commaForm.First, commaForm.Middle, commaForm.Suffix));
        Assert.Equal(("Doe", "John", "Alan"), (plainForm.Last, plainForm.First, plainForm.Middle));
    }

    [Fact]
    public void Addresses_AreParsedFromOneOrSeveralLines()
    {
        // Both layouts give the same four parts. A lone street line still fills Line1.
        var multiLine = new Address("12 MAIN ST\nSPRINGFIELD, IL 62701");
        var singleLine = new Address("12 MAIN ST, SPRINGFIELD, IL 62701");

        Assert.Equal(("12 MAIN ST", "SPRINGFIELD", "IL", "62701"), (multiLine.Line1, multiLine.City, multiLine.State, multiLine.PostalCode));
        Assert.Equal(("12 MAIN ST", "SPRINGFIELD", "IL", "62701"), (singleLine.Line1, singleLine.City, singleLine.State, singleLine.PostalCode));
        Assert.Equal("12 MAIN ST", new Address("12 MAIN ST").Line1);
    }
}
