/*
 * Field holding raw image bytes instead of text subfields; its LEN is the byte count, and it
 * serializes those bytes directly.
 */
using CyvaTro.Efts.Abstract;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CyvaTro.Efts.Standard
{
    [DebuggerDisplay("Image")]
    public class FieldImage : Field
    {
        public FieldImage(IRecord record, int recordNumber) 
            : base(record, recordNumber)
        {}

        public override int LEN { get => ImageData?.Length ?? 0; }

        /// <summary>
        /// Null when there are no bytes, whatever subfields exist.
        /// </summary>
        public override bool IsNull => ImageData == null || ImageData.Length == 0;

        public byte[] ImageData { get; set; }
        public override string Value
        {
            // Exposes the bytes as Base64 text, or an empty string when there are none.
            get
            {
                if (ImageData == null || ImageData.Length == 0)
                    return string.Empty;
                return Convert.ToBase64String(ImageData);
            }
        }

        public override void Serialize(List<byte> data)
        {
            data.AddByteArray(ImageData);
        }

        public override string ToString()
        {
            return "<Image Data>";
        }
    }
}
