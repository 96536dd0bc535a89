/*
 * Serializable target location made of a record type, index, field and column; the record type
 * stays demographics when the JSON leaves it out.
 */
using CyvaTro.Efts.Enums;
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Serialization
{
    public class CopyTo
    {
        [JsonPropertyName("recordType")]
        public RecordType RecordType { get; set; } = RecordType.Demographics;
        [JsonPropertyName("index")]
        public int Index { get; set; }
        [JsonPropertyName("field")]
        public string Field { get; set; }
        [JsonPropertyName("column")]
        public string Column { get; set; }
    }
}
