/*
 * Base for a field stored as an ordered list of SubField rows, each holding column values. The
 * two-number indexer grows rows on write and returns null on reads past the end. Deserialize
 * splits raw bytes on RS into rows, and Serialize joins them back with RS. Subclasses supply LEN,
 * the byte count that length fields add up.
 */
using CyvaTro.Efts.Abstract;
using System.Text;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{DebugValue}")]
    public abstract class Field : ObservableCollection<SubField>
    {
        public Field(IRecord parent, int recordNumber)
        {
            ParentRecord = parent;
            RecordNumber = recordNumber;
        }

        public IRecord ParentRecord { get; }
        public int RecordNumber { get; }
        public abstract int LEN { get; }
        /// <summary>
        /// Counts the characters of each subfield's Value, treating a missing one as 0; unlike LEN,
        /// it includes no separators.
        /// </summary>
        public int Length => this.Sum(x => x?.Value?.Length ?? 0);
        /// <summary>
        /// True only when every information item in every subfield is null or empty, so a field
        /// with no subfields counts as null.
        /// </summary>
        public virtual bool IsNull
        {
            get
            {
                foreach (var subField in this)
                    foreach (var info in subField)
                        if (!string.IsNullOrEmpty(info?.Value)) return false;
                return true;
            }
        }

        public void Add(string value)
        {
            var sf = AddSubField();
            sf.Value = value;
        }
        /// <summary>
        /// Hides the base RemoveAt. Later subfields have their Index lowered by one first, so
        /// numbering stays contiguous. An index out of range is ignored rather than throwing.
        /// </summary>
        public new void RemoveAt(int index)
        {
            if (index == Count - 1)
            {
                RemoveItem(index);
            }
            else if (index >= 0 && index < Count - 1)
            {
                for (int i = index + 1; i < Count; i++)
                    this[i].Index--;
                RemoveItem(index);
            }
        }

        public virtual string Value
        {
            get { return this[0, 0]; }
            set { this[0, 0] = value; }
        }
        public string this[int row, int column]
        {
            get
            {
                if (Count <= row)
                    return null;
                return this[row][column];
            }
            set
            {
                // Writing to a row beyond Count appends empty SubFields until it exists; setting
                // row 2 on an empty field creates rows 0, 1 and 2.
                while (Count <= row)
                    Add(new SubField(this, Count));
                    
                this[row][column] = value;
            }
        }

        public SubField GetSubField(int subfield)
        {
            if (subfield < Count)
                return this[subfield];
            else
                return null;
        }
        public SubField AddSubField()
        {
            var sf = new SubField(this, Count);
            Add(sf);
            return sf;
        }
        /// <summary>
        /// Every subfield from index onward is renumbered, so each Index again matches its list
        /// position.
        /// </summary>
        public SubField InsertSubField(int index)
        {
            var sf = new SubField(this, index);
            Insert(index, sf);
            for (int i = index; i < Count; i++)
                this[i].Index = i;
            return sf;
        }

        /// <summary>
        /// Existing rows are reused and missing ones are created; empty data yields no rows because
        /// GetData returns null at once.
        /// </summary>
        public virtual void Deserialize(byte[] data)
        {
            int index = 0, row = 0;
            while (true)
            {
                var rowData = data.GetData(Constants.RS, ref index);
                if (rowData == null)
                    return;
                while (Count <= row)
                    Add(new SubField(this, Count));
                this[row++].Deserialize(rowData);
            }
        }

        public virtual void Serialize(List<byte> data)
        {
            bool firstSub = true;
            foreach (var sfi in this)
            {
                // RS goes between subfields only, never before the first or after the last.
                if (!firstSub) data.Add(Constants.RS);
                firstSub = false;
                sfi.Serialize(data);
            }
        }
        protected string DebugValue
        {
            get
            {
                var val = new StringBuilder();
                foreach (var sfi in this)
                {
                    if (sfi.Value == null)
                    {
                        val.Append("{null}");
                        val.Append(" - ");
                    }
                    else
                    {
                        foreach (var i in sfi)
                        {
                            val.Append(string.IsNullOrEmpty(i?.Value) ? "{null}" : i.Value);
                            val.Append(" - ");
                        }
                    }
                }
                // Drops the trailing " - " left by the last item.
                if (val.Length > 3)
                    val.Remove(val.Length - 3, 3);
                return val.ToString();
            }
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
