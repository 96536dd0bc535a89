/*
 * Text field whose LEN sums its subfields' LEN plus one separator byte between each pair;
 * subfields of 3 and 5 give 9.
 */
using System.Diagnostics;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{DebugValue}")]
    public class FieldText : Field
    {
        public FieldText(Abstract.IRecord record, int recordNumber)
            : base(record, recordNumber)
        { }

        public override int LEN
        {
            get
            {
                bool first = true;
                int len = 0;
                foreach (var si in this)
                {
                    if (!first) len++;
                    first = false;
                    len += si.LEN;
                }
                return len;
            }
        }
    }
}
