/*
 * Declares the Email field, record number 200, as one "ANS" column of length 5 to 250. An Email
 * rule object attached to the column checks it further.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Validation.Rules;
using CyvaTro.Efts.Validations.ColumnValidations;
using Me = CyvaTro.Efts.Validation.Properties.Efts;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02.CyvaTro;

/// <summary>
/// CyvaTro Extension
/// </summary>
public class Email : Serialization.FieldValidation
{
    public Email()
    {
        Field = "Email";
        RecordNumber = 200;
        Columns = [
            new Column(this),
        ];
    }

    public class Column : Serialization.ColumnValidation
    {
        public Column(Serialization.FieldValidation parent) : base(parent, null)
        {
            Column = "Email";
            Name = Me.Email_Name;
            CharType = "ANS";
            Length = new MinMax(5, 250);
            Description = Me.Email_Description;
            // The global:: prefix is needed here. Inside this class, the bare name Email resolves
            // to the enclosing field class, and CyvaTro would resolve to the Type02.CyvaTro
            // namespace rather than the root one.
            Rules = [
                new global::CyvaTro.Efts.Validation.Rules.Email(this),
            ];
        }
    }
}
