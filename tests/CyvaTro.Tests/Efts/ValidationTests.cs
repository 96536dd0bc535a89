/*
 * Checks the FAUF rule set on files from FauFile. A complete file passes, and breaking one value,
 * removing prints, lowering the age or adding rows yields that rule's message. The later tests
 * build single rule objects from the first column of a field to compare the generic and
 * state-specific checks. The last test checks that the listed allowed values pass their own
 * field's length rule.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validations.ColumnValidations;
using Xunit;
using Arkansas = CyvaTro.Efts.Validation.Rules.Arkansas;
using Florida = CyvaTro.Efts.Validation.Rules.Florida;
using Ohio = CyvaTro.Efts.Validation.Rules.Ohio;

namespace CyvaTro.Tests.Efts;

public class ValidationTests
{
    [Fact]
    public void CompleteFaufTransaction_HasNoErrors()
    {
        var efts = FauFile.CreateComplete();

        Assert.Empty(efts.Validation.GetErrors(efts));
    }

    [Fact]
    public void FaufTransactionWithoutFingerprints_ReportsThem()
    {
        var efts = FauFile.CreateComplete();
        efts.Fingerprints14.Clear();

        Assert.Contains("Fingerprints must be captured", efts.Validation.GetErrors(efts));
    }

    /// <summary>
    /// Each row changes one field of a complete file; the expected message only has to be among the
    /// errors, since Contains ignores any others.
    /// </summary>
    [Theory]
    [InlineData("SEX", "", "Sex is required")]                                        // mandatory
    [InlineData("SEX", "Q", "Sex Q contains an invalid value")]                       // allowed values
    [InlineData("RET", "YES", "Retention Code 1 does not have the correct length")]   // length
    [InlineData("OCA", "AB#1", "Originating Agency Case Number contains a non-alphanumeric character")] // character type
    [InlineData("NAM", "DOE,JOHN1", "Name does not have the correct format")]         // name format rule
    [InlineData("DOB", "19801399", "Date of Birth yyyyMMdd does not have a valid date format")] // date
    [InlineData("WGT", "900", "WGT is not in the correct range of 50 to 499 and is not zero")] // between
    [InlineData("SOC", "123456789", "SSN value is a test SSN number")]                // custom rule
    public void OneWrongValue_GivesItsRuleMessage(string field, string value, string expected)
    {
        var efts = FauFile.CreateComplete();
        efts[field, 0, 0] = value;

        Assert.Contains(expected, efts.Validation.GetErrors(efts));
    }

    [Fact]
    public void ApplicantYoungerThanTheAgeRange_IsRefused()
    {
        var efts = FauFile.CreateComplete();
        // Two years before today falls below the lower bound of the age range in the message.
        efts["DOB", 0, 0] = DateTime.Today.AddYears(-2).ToString("yyyyMMdd");

        Assert.Contains("Age is not in the correct range of 5 to 99", efts.Validation.GetErrors(efts));
    }

    [Fact]
    public void TooManyOccurrences_AreRefused()
    {
        var efts = FauFile.CreateComplete();
        // Row 0 already holds a date, so the loop leaves six rows in the demographics record, one
        // more than allowed.
        for (var row = 0; row < 6; row++)
            efts[RecordType.Demographics, "DOB", row, 0] = "19800101";

        Assert.Contains("Date of Birth needs at most 5 rows.", efts.Validation.GetErrors(efts));
    }

    [Fact]
    public void StateRules_ChangeTheSocialSecurityAndNameChecks()
    {
        // The rule classes are built directly from a column definition of the FAUF set, so each
        // Validate call runs one rule on one value, and null means the value passes.
        var ssn = FauFile.Create().Validation[RecordType.Demographics, "SOC"].FirstColumn;
        var nam = FauFile.Create().Validation[RecordType.Demographics, "NAM"].FirstColumn;

        // The same all-ones number is accepted by the Arkansas rule but refused by the generic
        // one.
        Assert.Null(new Arkansas.SocialSecurity(ssn).Validate("111111111"));
        Assert.NotNull(new CyvaTro.Efts.Validation.Rules.SocialSecurity(ssn).Validate("111111111"));
        Assert.Null(new Ohio.SocialSecurity(ssn).Validate("000000000"));
        Assert.Equal("SSN value is invalid", new Ohio.SocialSecurity(ssn).Validate("999999999"));
        // The Florida suffix rule accepts a space after the comma and a JR suffix, but still
        // rejects a hyphen in the first name.
        Assert.Null(new Florida.FullNameSuffixSpace(nam).Validate("DOE, JOHN ALAN JR"));
        Assert.Equal("First name contains a non-alphabetic character", new Florida.FullNameSuffixSpace(nam).Validate("DOE, JO-HN"));
    }

    [Fact]
    public void NameSuffix_IsCheckedOnlyByTheSuffixRules()
    {
        var nam = FauFile.Create().Validation[RecordType.Demographics, "NAM"].FirstColumn;

        // The suffix rule rejects an unknown last word such as XYZ and accepts JR; the plain
        // full-name rule is expected to accept a fourth name word without judging it as a suffix.
        Assert.Equal("The suffix given is invalid", new CyvaTro.Efts.Validation.Rules.FullNameSuffixSpace(nam).Validate("DOE, JOHN ALAN XYZ"));
        Assert.Null(new CyvaTro.Efts.Validation.Rules.FullNameSuffixSpace(nam).Validate("DOE, JOHN ALAN JR"));
        Assert.Null(new CyvaTro.Efts.Validation.Rules.FullName(nam).Validate("DOE,JOHN PAUL GEORGE"));
    }

    [Fact]
    public void ListedFingerAndDocumentValues_HaveALengthTheirFieldAccepts()
    {
        FieldValidation[] fields = [new CyvaTro.Efts.Validation.RecordTypes.Type14.FGP(), new CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro.DOC1()];

        // The query collects every allowed value key of the two fields that the field's own Length
        // rule refuses.
        var refused = from field in fields
                      from line in field.FirstColumn.Values.AllowableValueCollection
                      where new Length(field.FirstColumn).Validate(line.Key) != null
                      select line.Key;

        Assert.Empty(refused);
    }
}
