/*
 * Declares the RAP field rule as one column with a required two-entry value list, Y and N, whose
 * display texts come from the shared Yes and No resources.
 */
using CyvaTro.Efts.Model;
using CyvaTro.Efts.Serialization;
using CyvaTro.Efts.Validation.AllowableValues;

namespace CyvaTro.Efts.Validation.RecordTypes.Type02;

public class RAP : FieldValidation
{
    public RAP()
    {
        Field = "RAP";
        RecordNumber = 70;
        var columns = new ColumnValidationCollection();
        // The column receives this rule as its parent before the collection is assigned to
        // Columns.
        columns.Add(new Column(this));
        this.Columns = columns;
    }

    public class Column : ColumnValidation
    {
        /// <summary>
        /// The parent is nullable here, so a column can be created with no owning rule; the base
        /// constructor receives it as given.
        /// </summary>
        public Column(FieldValidation? parent)
            : base(parent)
        {
            this.Column = "RAP";
            this.Name = Properties.Efts.RAP_Name;
            this.Description = Properties.Efts.RAP_Description;
            this.Values = new global::CyvaTro.Efts.Serialization.AllowableValues
            {
                Required = true,
                Sorted = false,
                ShowKeyValue = false,
                AllowableValueCollection = new AllowableValueCollection
                {
                    new AllowableValueLine(new object[] { "Y", global::CyvaTro.Efts.Properties.Resources.Yes }),
                    new AllowableValueLine(new object[] { "N", global::CyvaTro.Efts.Properties.Resources.No })
                }
            };
        }
    }
}
