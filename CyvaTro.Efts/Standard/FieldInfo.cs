/*
 * Parses a tag of the form record type, Period, field number, Colon, data. The integer before
 * Period becomes RecordType, the integer between Period and Colon becomes FieldNumber, and the
 * bytes after Colon become Data.
 */
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Standard
{
    public class FieldInfo
    {
        public FieldInfo(byte[] array)
        {
            RecordType = array.GetRecordType(Constants.Period);
            FieldNumber = array.GetInteger(Constants.Period, Constants.Colon);
            Data = array.GetDataAfter(Constants.Colon);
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
