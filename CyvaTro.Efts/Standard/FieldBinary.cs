/*
 * Field for binary records whose own LEN is always 0, so it adds nothing to length totals.
 */
using CyvaTro.Efts.Abstract;
using System.Diagnostics;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{Value}")]
    public class FieldBinary : Field
    {
        public FieldBinary(IRecord record, int recordNumber)
            : base(record, recordNumber)
        { }

        public override int LEN { get => 0; }
    }
}
