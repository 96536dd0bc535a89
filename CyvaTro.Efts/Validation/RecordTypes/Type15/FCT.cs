/*
 * Validates the FCT field of palm records with one numeric column limited to a required list of
 * codes, each paired with a localized label. The field object sets only its identity and record
 * number. Unlike the other single-column fields here, this column sets a Name but no Description.
 */
namespace CyvaTro.Efts.Validation.RecordTypes.Type15;

using global::CyvaTro.Efts.Enums;
using global::CyvaTro.Efts.Model;
using global::CyvaTro.Efts.Serialization;
using prop = global::CyvaTro.Efts.Validation.Properties.Efts;

public class FCT : FieldValidation
{
    public FCT() : base()
    {
        Field = "FCT";
        RecordType = RecordType.Palms;
        RecordNumber = 901;
        Columns = new ColumnValidationCollection
        {
            new Column(this)
        };
    }

    public class Column : ColumnValidation
    {
        public Column(FieldValidation parent) : base(parent, (string?)null)
        {
            Column = "FCT";
            Name = prop.Type15_FCT_Name;
            CharType = "N";
            // Length 1 to 2 fits every listed code, from 0 up to 17.
            Length = new MinMax(1, 2);
            // The codes run 0 to 7 and then 9 to 17, with 8 absent. From 9 on, the resource suffix
            // lags the code by one: code 9 uses Values_8 and code 17 uses Values_16. Adding or
            // reordering entries therefore means checking both the key and the resource name.
            Values = new AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection
                {
                    new AllowableValueLine("0", prop.Type15_FCT_Values_0),
                    new AllowableValueLine("1", prop.Type15_FCT_Values_1),
                    new AllowableValueLine("2", prop.Type15_FCT_Values_2),
                    new AllowableValueLine("3", prop.Type15_FCT_Values_3),
                    new AllowableValueLine("4", prop.Type15_FCT_Values_4),
                    new AllowableValueLine("5", prop.Type15_FCT_Values_5),
                    new AllowableValueLine("6", prop.Type15_FCT_Values_6),
                    new AllowableValueLine("7", prop.Type15_FCT_Values_7),
                    new AllowableValueLine("9", prop.Type15_FCT_Values_8),
                    new AllowableValueLine("10", prop.Type15_FCT_Values_9),
                    new AllowableValueLine("11", prop.Type15_FCT_Values_10),
                    new AllowableValueLine("12", prop.Type15_FCT_Values_11),
                    new AllowableValueLine("13", prop.Type15_FCT_Values_12),
                    new AllowableValueLine("14", prop.Type15_FCT_Values_13),
                    new AllowableValueLine("15", prop.Type15_FCT_Values_14),
                    new AllowableValueLine("16", prop.Type15_FCT_Values_15),
                    new AllowableValueLine("17", prop.Type15_FCT_Values_16)
                }
            };
        }
    }
}
