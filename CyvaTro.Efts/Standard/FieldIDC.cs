/*
 * Text field holding a record's IDC, kept as at least two zero-padded digits and read back as a
 * number. A new instance takes the file's next free IDC, and it serializes as a single value
 * without subfield separators.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CyvaTro.Efts.Abstract;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("Value")]
    public class FieldIDC : FieldText
    {
        public FieldIDC(EftsFile eftsFile, IRecord record, int recordNumber)
            : base(record, recordNumber)
        {
            if (eftsFile != null)
                Number = eftsFile.NextIDC;
        }

        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Pads with '0' to two characters: 7 becomes "07", while 123 stays "123".
                base.Value = value.PadLeft(2, '0');
            }
        }
        public int Number
        {
            get
            {
                return Convert.ToInt32(Value);
            }
            set
            {
                Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override void Serialize(List<byte> data)
        {
            data.AddString(Value);
        }

        public override void Deserialize(byte[] data)
        {
            // The whole byte array becomes the value, with no RS splitting.
            Value = data.GetString();
        }
    }
}
