/*
 * A single column value within a SubField, which remembers its column number. EftsFile walks up
 * through subfield, field and record, and yields null if any link is missing.
 */
using CyvaTro.Efts.Abstract;
using System.Diagnostics;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{Value,nq}")]
    public class InformationItem
    {
        public InformationItem(SubField parent, int columnNumber)
        {
            ParentSubField = parent;
            ColumnNumber = columnNumber;
        }
        public InformationItem(SubField parent, string value, int columnNumber)
        {
            ParentSubField = parent;
            ColumnNumber = columnNumber;
            Value = value;
        }

        public int ColumnNumber { get; }
        public SubField ParentSubField { get; }
        public string Value { get; set; }

        public EftsFile EftsFile => ParentSubField?.ParentField?.ParentRecord?.EftsFile;

    }
}
