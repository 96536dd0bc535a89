/*
 * Length field of a binary record. Its LEN is the record's fixed header size (DataLength) plus the
 * length of the DAT payload, so 18 plus 1000 gives 1018.
 */
using CyvaTro.Efts.Abstract;
using System.Diagnostics;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{Value}")]
    public class FieldBinaryLen : Field
    {
        private readonly RecordBinary _record;
        public FieldBinaryLen(RecordBinary record, int recordNumber)
            : base(record, recordNumber) 
        {
            _record = record;
        }

        public override int LEN { get => _record.DataLength + _record.DAT.Length; }
    }
}
