/*
 * Pairs an IDC number with a record type; FieldCNT.Content builds one for each parsed row of its
 * table.
 */
using CyvaTro.Efts.Enums;
using System.Diagnostics;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{IDC}: {RecordType}")]
    public class Content
    {
        public Content(int idc, RecordType recordType)
        {
            IDC = idc;
            RecordType = recordType;
        }
        public RecordType RecordType { get; set; }
        public int IDC { get; set; }
    }
}
