/*
 * Holds the information items of one subfield as an observable list addressed by column, with
 * column 0 doubling as Value. Reads through the string indexer never grow the list, while writes
 * pad it with null slots and store blank text as null. Deserialize and Serialize map the list to
 * and from bytes split by US, and LEN and Length measure the text with and without separators.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Enums;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace CyvaTro.Efts.Standard
{
    [System.Diagnostics.DebuggerDisplay("{Value}")]
    public class SubField : ObservableCollection<InformationItem>
    {
        public SubField(Field parent, int index)
        {
            this.ParentField = parent;
            this.Index = index;
        }

        public int Index { get; set; }
        public Field ParentField { get; }

        public string Value
        {
            get => this[0];
            set => this[0] = value;
        }

        public string TextValue
        {
            get
            {
                StringBuilder stringBuilder = new();

                foreach (InformationItem informationItem in this)
                {
                    stringBuilder.Append(string.IsNullOrEmpty(informationItem?.Value) ? "" : informationItem.Value);
                }

                return stringBuilder.ToString();
            }
        }

        public string this[int column]
        {
            get
            {
                // A column past the end reads as null without growing the list; a null slot inside
                // the range is filled with a new InformationItem before its value is read.
                if (Count <= column)
                {
                    return null;
                }

                if (base[column] == null)
                {
                    base[column] = new InformationItem(this, column);
                }

                return base[column].Value;
            }

            set
            {
                // Writing column 2 of an empty list adds three null slots and then creates an item
                // only at index 2, leaving slots 0 and 1 null.
                while (Count <= column)
                {
                    Add(null);
                }

                if (base[column] == null)
                {
                    base[column] = new InformationItem(this, column);
                }

                // Empty or whitespace-only text is stored as a null value, so IsNull treats it as
                // empty.
                if (string.IsNullOrWhiteSpace(value))
                {
                    base[column].Value = null;
                }
                else
                {
                    base[column].Value = value;
                }
            }
        }

        public int LEN
        {
            get
            {
                bool firstOccurrence = true;
                int length = 0;
                foreach (InformationItem informationItem in this)
                {
                    // One separator is counted between neighbouring items: values "AB", null and
                    // "C" give 2 + 1 + 0 + 1 + 1 = 5, while Length for the same items is 3.
                    if (!firstOccurrence)
                    {
                        ++length;
                    }

                    firstOccurrence = false;
                    length += string.IsNullOrEmpty(informationItem?.Value) ? 0 : informationItem.Value.Length;
                }

                return length;
            }
        }

        public int Length
        {
            get
            {
                return this.Where(x => x?.Value != null).Sum(x => x.Value.Length);
            }
        }

        public void Deserialize(byte[] data)
        {
            int startIndex = 0;
            int subFieldIndex = 0;
            while (true)
            {
                // Each piece between US separators goes to the next column from 0, through the
                // indexer, so blank pieces become null values.
                byte[] subFieldData = data.GetData(Constants.US, ref startIndex);

                if (subFieldData == null)
                {
                    break;
                }
                else
                {
                    this[subFieldIndex++] = subFieldData.GetString();
                }
            }
        }

        public virtual void Serialize(System.Collections.Generic.List<byte> data)
        {
            bool firstOccurrence = true;
            foreach (InformationItem informationItem in this)
            {
                // US goes only between items, so null slots keep their place: three items with a
                // null middle still produce two separators.
                if (!firstOccurrence)
                {
                    data.Add(Constants.US);
                }

                firstOccurrence = false;
                data.AddString(informationItem?.Value);
            }
        }

        public override string ToString()
        {
            return Value;
        }

        public bool TryGetInformationItem(int index, out InformationItem informationItem)
        {
            // An index outside the list lands in the catch and returns false; a true result can
            // still carry a null item when that slot was never filled.
            try
            {
                informationItem = base[index];
                return true;
            }
            catch
            {
                informationItem = null;
                return false;
            }
        }

        public bool IsNull()
        {
            // An empty list also counts as null, since All is true when there are no items.
            return this.All(x => string.IsNullOrEmpty(x?.Value));
        }
    }
}
