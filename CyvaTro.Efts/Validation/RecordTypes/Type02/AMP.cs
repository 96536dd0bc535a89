/*
 * Declares the validation rules for the two-part AMP field. The field object records its code,
 * record number, resource-backed name and description, and an occurrence range. It then builds one
 * column validator for each part and passes itself to each one, which ties every column to this
 * field. FGP is checked against a shared value set, and CD against a two-entry inline list.
 */
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;
using AllowVals = CyvaTro.Efts.Serialization.AllowableValues;
using Props = CyvaTro.Efts.Validation.Properties;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02
{
    public class AMP : FieldValidation
    {
        #region Constructors

        public AMP()
        {
            this.Field = "AMP";
            this.RecordNumber = 84;
            this.Name = Props.Efts.AMP_Name;
            // AMP is the only field in this group that sets Occurrences, and its range has a lower
            // bound of 0 and an upper bound of 13.
            this.Occurrences = new MinMax(0, 13);
            this.Description = Props.Efts.AMP_Description;
            // Columns are stored FGP first and CD second, which is the reverse of the order the
            // nested classes are declared below; the array order is the order the parent holds.
            this.Columns = [
                new AMP.FGP(this),
                new AMP.CD(this),
            ];
        }

        #endregion

        #region Nested types

        public class CD : ColumnValidation
        {
            public CD(FieldValidation parent) : base(parent)
            {
                this.Column = "CD";
                this.Name = Props.Efts.AMP_CD_Name;
                this.Length = new MinMax(2);
                // The inline list is built from the serialization AllowableValues type through the
                // AllowVals alias, because the bare name AllowableValues resolves to the
                // validation namespace imported above. Each entry pairs a code with a resource
                // text, an annotation type and a use type.
                this.Values = new AllowVals
                {
                    Required = true,
                    Sorted = false,
                    ShowKeyValue = false,
                    AllowableValueCollection = [
                        new("XX", Props.Efts.AMP_CD_Values_0, AnnotationType.NotPrintable, AnnotationUseType.User),
                        new("UP", Props.Efts.AMP_CD_Values_1, AnnotationType.TempNotPrintable, AnnotationUseType.User),
                    ]
                };
            }
        }

        public class FGP : ColumnValidation
        {
            public FGP(FieldValidation parent) : base(parent)
            {
                this.Column = "FGP";
                this.Name = Props.Efts.AMP_FGP_Name;
                this.CharType = "N";
                this.Length = new MinMax(2);
                // Unlike CD, the allowed codes come from a predefined value-set class in the
                // validation AllowableValues namespace instead of an inline list.
                this.Values = new AllowableValues.FGP_SlapsBothThumbs();
            }
        }

        #endregion
    }
}
