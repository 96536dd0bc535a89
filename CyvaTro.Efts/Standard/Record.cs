/*
 * Base record: a SortedList of fields keyed by field number, so they enumerate in ascending order.
 * Field 1 is the length field added by Initialize, and field 2 is expected to be an IDC field.
 * Subclasses choose field types through CreateField and define the byte format. Mnemonic indexers
 * resolve names through EftsFile, so Initialize must run before use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("{RecordType} - Expand for more")]
    public abstract class Record : SortedList<int, Field>, IRecord
    {
        private const int
            T1_LEN = 1,
            T1_IDC = 2;

        #region Properties
        public abstract RecordType RecordType { get; }
        public EftsFile EftsFile { get; private set; }
        /// <summary>
        /// Byte length comes from field 1, whereas Length sums the character counts of all fields.
        /// </summary>
        public int LEN
        {
            get { return this[T1_LEN].LEN; }
        }
        public int Length
        {
            get { return this.Sum(x => x.Value.Length); }
        }
        /// <summary>
        /// Throws KeyNotFoundException when field 2 is missing and InvalidOperationException when
        /// it isn't a FieldIDC.
        /// </summary>
        public virtual int IDC
        {
            get
            {
                if (this[T1_IDC] is not FieldIDC idc)
                    throw new InvalidOperationException("The second field isn't an IDC number");
                return idc.Number;
            }
            set
            {
                if (this[T1_IDC] is not FieldIDC idc)
                    throw new InvalidOperationException("The second field isn't an IDC number");
                idc.Number = value;
            }
        }
        #endregion

        public virtual void Initialize(EftsFile eftsFile)
        {
            EftsFile = eftsFile;
            AddLEN();
        }

        #region Fields
        public string this[int fieldNumber, int row, int column]
        {
            get
            {
                if (!ContainsKey(fieldNumber))
                    return null;
                return this[fieldNumber][row, column];
            }
            // Writing creates the field if needed. If the value written is empty and the field
            // then holds no values, the field is removed, so clearing a field's last value drops
            // it from the record.
            set
            {
                AddField(fieldNumber);
                this[fieldNumber][row, column] = value;
                if (string.IsNullOrEmpty(value) && GetField(fieldNumber).IsNull)
                    Remove(fieldNumber);
            }
        }
        public string this[int fieldNumber, int row]
        {
            get
            {
                return this[fieldNumber, row, 0];
            }
            set
            {
                this[fieldNumber, row, 0] = value;
            }
        }
        public string this[string mnemonic]
        {
            get
            {
                return this[mnemonic, 0];
            }
            set
            {
                this[mnemonic, 0] = value;
            }
        }
        /// <summary>
        /// Mnemonic access goes through EftsFile for this record type and always addresses record
        /// index 0 and column 0.
        /// </summary>
        public string this[string mnemonic, int fieldNumber]
        {
            get { return EftsFile[RecordType, 0, mnemonic, fieldNumber, 0]; }
            set { EftsFile[RecordType, 0, mnemonic, fieldNumber, 0] = value; }
        }
        public string this[string mnemonic, int recordIndex, int fieldNumber]
        {
            get { return EftsFile[RecordType, recordIndex, mnemonic, fieldNumber, 0]; }
            set { EftsFile[RecordType, recordIndex, mnemonic, fieldNumber, 0] = value; }
        }
        private void AddLEN()
        {
            this.Add(T1_LEN, CreateField(T1_LEN));
        }        
        public Field GetField(int fieldNumber)
        {
            if (ContainsKey(fieldNumber))
                return this[fieldNumber];
            return null;
        }
        /// <summary>
        /// Returns null when validation doesn't know the mnemonic; otherwise it returns the field
        /// at the mnemonic's number, creating it if absent.
        /// </summary>
        public Field GetField(string mnemonic)
        {
            var fval = EftsFile.Validation[RecordType, mnemonic];
            if (fval == null)
                return null;
            if (ContainsKey(fval.RecordNumber.Value))
                return this[fval.RecordNumber.Value];
            return AddField(fval.RecordNumber.Value);
        }
        /// <summary>
        /// An existing field is returned unchanged rather than replaced.
        /// </summary>
        public Field AddField(int fieldNumber)
        {
            if (ContainsKey(fieldNumber))
                return this[fieldNumber];
            var field = CreateField(fieldNumber);
            Add(fieldNumber, field);
            return field;
        }
        protected abstract Field CreateField(int fieldNumber);
        #endregion
    
        public abstract void Deserialize(byte[] data, ref int fsIndex);
        public abstract void Serialize(List<byte> data);

        public abstract int Order { get; }
    }
}
