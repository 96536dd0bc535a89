/*
 * Length field whose value is computed from the whole record rather than stored; it is never
 * treated as null.
 */
using CyvaTro.Efts.Abstract;
using System.Collections.Generic;
using System.Diagnostics;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{Value}")]
    public class FieldLEN : Field
    {
        private readonly IRecord _record;
        public FieldLEN(IRecord record, int recordNumber)
            : base(record, recordNumber)
        {
            _record = record;
        }

        public override bool IsNull => false;
        public override string Value
        {
            get
            {
                return LEN.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// For each non-null field it adds the record-type digits, three separator bytes, the field
        /// number padded to at least 2 digits for Transaction records or 3 otherwise, and that
        /// field's own LEN. This field's own data is skipped to avoid recursion.
        /// </summary>
        public override int LEN
        {
            get
            {
                int len = 0;
                foreach (var @field in _record)
                {
                    if (@field.Value != null && !@field.Value.IsNull)
                    {
                        // record type
                        len += ((int)_record.RecordType).ToString("d").Length;
                        // separators
                        len += 3;
                        // field number
                        if (_record.RecordType == Enums.RecordType.Transaction)
                            len += @field.Key.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2).Length;
                        else
                            len += @field.Key.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(3).Length;
                        // field data
                        if ((object)@field.Value != this && @field.Value != null)
                            len += @field.Value.LEN;
                    }
                }
                // The total then includes its own digit count. If adding those digits gains a
                // digit, one more is added: 98 plus 2 gives 100, which now has three digits, so
                // the result is 101.
                var lenLen = len.ToString(System.Globalization.CultureInfo.InvariantCulture).Length;
                len += lenLen;
                if (lenLen != len.ToString(System.Globalization.CultureInfo.InvariantCulture).Length)
                    len += 1;
                return len;
            }
        }

        public override void Serialize(List<byte> data)
        {
            data.AddInteger(LEN, 0);
        }
    }
}
