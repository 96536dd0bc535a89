/*
 * Describes the SLC field of UserDefined records, record number 8, as one "N" column of the same
 * name whose value must be "0", "1" or "2", each tied to an Efts resource text.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Validation.RecordTypes.Type16
{
    using Efts = CyvaTro.Efts.Validation.Properties.Efts;

    public class SLC : FieldValidation
    {
        public SLC()
        {
            Field = "SLC";
            RecordType = Enums.RecordType.UserDefined;
            RecordNumber = 8;
            ColumnValidationCollection columnValidations = [
                new Column(this)
                ];

            Columns = columnValidations;
        }

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                Column = "SLC";
                Name = Efts.Type16_SLC_Name;
                CharType = "N";
                // Unlike the other numeric Type16 columns here, no Length is set for this one;
                // each listed value is a single character.
                Description = Efts.Type16_SLC_Description;
                // Required is true and Sorted and ShowKeyValue are false, the same settings used
                // by every other value list in these classes.
                Values = new Serialization.AllowableValues
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = new AllowableValueCollection
                    {
                        new AllowableValueLine("0", Efts.Type16_SLC_Values_0),
                        new AllowableValueLine("1", Efts.Type16_SLC_Values_1),
                        new AllowableValueLine("2", Efts.Type16_SLC_Values_2)
                    }
                };
            }
        }
    }
}
