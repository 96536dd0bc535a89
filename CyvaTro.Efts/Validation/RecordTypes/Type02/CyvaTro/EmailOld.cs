/*
 * Declares the EmailOld field, record number 801, with the same 5 to 250 length range and Email
 * rule as the Email field. Unlike Email, it also lists ".@_" in SpecialChars.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Validation.Rules;
using CyvaTro.Efts.Validations.ColumnValidations;
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class EmailOld : Serialization.FieldValidation
{
    public EmailOld()
    {
        Field = "EmailOld";
        RecordNumber = 801;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "EmailOld";
            Name = Me.Type02_CyvaTro_EmailOld_Name;
            CharType = "ANS";
            SpecialChars = ".@_";
            Length = new MinMax(5, 250);
            Description = Me.Type02_CyvaTro_EmailOld_Description;
            // The rule array is built in a local typed as ColumnValidationFunction[], which gives
            // the collection expression an explicit target type, and is then assigned. Email
            // assigns the same rule directly to Rules instead.
            ColumnValidationFunction[] rules = [
                new global::CyvaTro.Efts.Validation.Rules.Email(this),
            ];
            Rules = rules;
        }
    }
}
