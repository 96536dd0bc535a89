/*
 * Reads and writes tagged-text records. A record runs to the next FS separator, and its fields are
 * split by GS, each carrying a record type, a field number and data. RecordText picks the field
 * class for each number, checks every parsed field against its own record type, and writes fields
 * back in the same tagged form. Type01 seeds a control field and today's date on Initialize and
 * derives its IDC from the file's record count, while Type01Occurrence exposes the control field
 * of its first record.
 */
using CyvaTro.Efts.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using System;
using System.Collections.Generic;

namespace CyvaTro.Efts.Standard
{
    public abstract class RecordText : Record
    {
        /// <summary>
        /// Field 1 gets the length class. Field 999 holds image data except in Transaction and
        /// Demographics records, where it falls through to plain text like any other number.
        /// </summary>
        protected override Field CreateField(int fieldNumber)
        {
            switch (fieldNumber)
            {
                case 1:
                    return new FieldLEN(this, fieldNumber);

                case 999:
                    if (this.RecordType != RecordType.Transaction && this.RecordType != RecordType.Demographics)
                    {
                        return new FieldImage(this, fieldNumber);
                    }

                    break;
            }

            return new FieldText(this, fieldNumber);
        }

        public override void Deserialize(byte[] data, ref int fsIndex)
        {
            // GetData moves fsIndex past this record, so the caller can read the next record from
            // the same array; null means no record remains and this one is left untouched.
            byte[] recordData = data.GetData(Constants.FS, ref fsIndex);
            if (recordData == null)
            {
                return;
            }

            int startIndex = 0;
            while (true)
            {
                byte[] fieldData = recordData.GetData(Constants.GS, ref startIndex);
                if (fieldData == null)
                {
                    break;
                }

                // Each field starts with its own record type and number; a field tagged for
                // another record type stops parsing with an exception instead of being added here.
                FieldInfo fieldInfo = fieldData.GetFieldInfo();
                if (fieldInfo.RecordType != this.RecordType)
                {
                    throw new InvalidOperationException("The record type didn't match the field information");
                }

                AddField(fieldInfo.FieldNumber).Deserialize(fieldInfo.Data);
            }
        }

        public override void Serialize(List<byte> data)
        {
            // Null or empty fields are skipped, and GS goes only between written fields, so a
            // record with no data still ends with a single FS.
            bool firstField = true;
            foreach (KeyValuePair<int, Field> field in this)
            {
                if (field.Value == null || field.Value.IsNull)
                {
                    continue;
                }

                if (!firstField)
                {
                    data.Add(Constants.GS);
                }

                firstField = false;
                data.AddRecordType(this.RecordType);
                data.Add((byte)'.');
                // The field number is written with width 2 in Transaction records and 3 in all
                // others, followed by a colon and the field's own bytes.
                data.AddInteger(field.Key, this.RecordType == RecordType.Transaction ? 2 : 3);
                data.Add((byte)':');
                field.Value.Serialize(data);
            }

            data.Add(Constants.FS);
        }
    }

    public class Type01 : RecordText
    {
        private const int T1_CNT = 3; // Type-1 Record Content / Control Field
        private const int T1_DAT = 5; // Type-1 Record Current Transaction Date
        private const int T1_LEN = 1; // Logical Record Length

        public override void Initialize(EftsFile eftsFile)
        {
            base.Initialize(eftsFile);
            Add(T1_CNT, new FieldCNT(this.EftsFile, this, T1_CNT));
            this[T1_DAT, 0, 0] = DateTime.Today.ToString("yyyyMMdd");
        }

        public override int Order => 0;
        public override RecordType RecordType => RecordType.Transaction;

        /// <summary>
        /// Unlike RecordText, only field 1 gets a special class here, so a field 999 in this record
        /// is parsed as text.
        /// </summary>
        protected override Field CreateField(int fieldNumber)
        {
            return fieldNumber switch
            {
                T1_LEN => new FieldLEN(this, fieldNumber),
                _ => new FieldText(this, fieldNumber)
            };
        }

        public FieldCNT CNT
        {
            get
            {
                return GetField(T1_CNT) as FieldCNT;
            }
        }

        /// <summary>
        /// With 5 records in the file the IDC is 4; it is 0 when the record has no file, and
        /// assigning it always throws.
        /// </summary>
        public override int IDC
        {
            get
            {
                if (this.EftsFile == null)
                {
                    return 0;
                }

                return this.EftsFile.RecordCount - 1;
            }

            set
            {
                throw new InvalidOperationException("The IDC for Type01 cannot be set manually since it is a calculated field");
            }
        }
    }

    public class Type01Occurrence : Occurrence<Type01>
    {
        public Type01 this[int index]
        {
            get => base[index] as Type01;
        }

        public FieldCNT CNT
        {
            get
            {
                if (Count == 0 || this[0].CNT == null)
                {
                    return null;
                }

                return this[0].CNT;
            }
        }
    }
}
