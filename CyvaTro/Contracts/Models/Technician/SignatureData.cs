/*
 * A signature image: its raw bytes, their compression format, and its width and height.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Contracts.Models.Technician
{
    public class SignatureData
    {
        public byte[]? Data { get; set; }
        public SignatureCompression Format { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
