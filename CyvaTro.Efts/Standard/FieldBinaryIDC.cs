/*
 * IDC field of binary records; its LEN is the IDC text length padded to at least 2, so "5" counts
 * as 2.
 */
using CyvaTro.Efts.Abstract;
using System.Diagnostics;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{Value}")]
    public class FieldBinaryIDC : FieldIDC
    {
        public FieldBinaryIDC(EftsFile eftsFile, IRecord record, int recordNumber)
            : base(eftsFile, record, recordNumber)
        { }

        public override int LEN
        {
            get
            {
                return Value.PadLeft(2).Length;
            }
        }
    }

}
