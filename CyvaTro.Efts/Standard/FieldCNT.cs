/*
 * Content-table field listing every record in the owning file, one row per record, with the record
 * type in column 0 and its IDC in column 1. Update rebuilds the rows and renumbers the IDCs of
 * non-Type01 records. NextIDC and CountIDC scan the same records.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{Value}")]
    public class FieldCNT : FieldText
    {
        private readonly EftsFile _eftsFile;
        public FieldCNT(EftsFile eftsFile, IRecord record, int recordNumber)
            : base(record, recordNumber)
        {
            _eftsFile = eftsFile;
        }

        /// <summary>
        /// Highest IDC among non-Transaction records plus one; with none present it returns 0.
        /// </summary>
        internal int NextIDC
        {
            get
            {
                var max = -1;
                foreach (var record in _eftsFile.SelectMany(occurrence => occurrence.Value))
                    if (record.RecordType != RecordType.Transaction && max < record.IDC)
                        max = record.IDC;
                return max + 1;
            }
        }

        internal int CountIDC
        {
            get
            {
                var count = 0;
                foreach (var record in _eftsFile.SelectMany(occurrence => occurrence.Value))
                    if (record.RecordType != RecordType.Transaction)
                        count++;
                return count;
            }
        }

        public List<Content> Content
        {
            get
            {
                var content = new List<Content>();
                for (var index = 0; index < Count; index++)
                {
                    // Convert.ToInt32 gives 0 for a missing column and throws on non-numeric text;
                    // rows whose type text doesn't parse as a RecordType are skipped.
                    var idc = Convert.ToInt32(this[index, 1]);
                    if (Enum.TryParse(this[index, 0], out RecordType recordType))
                        content.Add(new Content(idc, recordType));
                }
                return content;
            }
        }

        public void Update()
        {
            Clear();
            // Without a file, the table holds one row: type 1 with IDC 0.
            if (_eftsFile == null)
            {
                this[0, 0] = "1";
                this[0, 1] = "0";
                return;
            }

            var rix = 0;
            // Records are visited by ascending occurrence key, then by Order within each, and rix
            // counts rows across all of them.
            foreach (var typeOccurrence in _eftsFile.OrderBy(x => x.Key))
            {

                foreach (var record in typeOccurrence.Value.OrderBy(x => x.Order))
                {
                    this[rix, 0] = ((int)record.RecordType).ToString("d");
                    if (record is Type01)
                        this[rix, 1] = record.IDC.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    else
                    {
                        // Non-Type01 records are renumbered to their row minus one and written
                        // zero-padded to two digits; the record on row 3 gets IDC 2, stored as
                        // "02".
                        record.IDC = rix - 1;
                        this[rix, 1] = record.IDC.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2, '0');
                    }
                    rix++;
                }
            }
        }
    }
}
