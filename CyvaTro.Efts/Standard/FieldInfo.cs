using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Standard
{
    public class FieldInfo
    {
        public FieldInfo(byte[] array)
        {
            RecordType = array.GetRecordType((byte)46);
            FieldNumber = array.GetInteger((byte)46, (byte)58);
            Data = array.GetDataAfter((byte)58);
        }
        public RecordType RecordType { get; set; }
        public int FieldNumber { get; set; }
        public byte[] Data { get; set; }

        public override string ToString()
        {
            return $"{(int)RecordType}.{FieldNumber}";
        }
    }
}
