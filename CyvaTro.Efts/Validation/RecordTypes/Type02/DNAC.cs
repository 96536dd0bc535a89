/*
 * Declares the single-column DNAC field, whose column is given an inline list of two codes
 * labelled with shared resource texts.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using AllowVals = CyvaTro.Efts.Serialization.AllowableValues;
using Props = CyvaTro.Efts.Validation.Properties;
using Res = CyvaTro.Efts.Properties.Resources;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class DNAC : FieldValidation
    {
        #region Constructors

        public DNAC()
        {
            this.Field = "DNAC";
            this.RecordNumber = 2018;
            this.Columns = [
                new DNAC.Column(this),
            ];
        }

        #endregion

        #region Nested types

        public class Column : ColumnValidation
        {
            public Column(FieldValidation parent) : base(parent)
            {
                this.Column = "DNAC";
                this.Name = Props.Efts.DNAC_Name;
                this.Description = Props.Efts.DNAC_Description;
                // The AllowVals alias names the serialization AllowableValues type. The entries N
                // and Y are labelled with the general Res.No and Res.Yes texts rather than
                // field-specific resources. Unlike the entries for CD in AMP, they pass no
                // annotation types. No CharType or Length is set for this column.
                this.Values = new AllowVals
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = [
                        new("N", Res.No),
                        new("Y", Res.Yes),
                    ]
                };
            }
        }

        #endregion
    }
}
