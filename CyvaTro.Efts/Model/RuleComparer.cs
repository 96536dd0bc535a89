/*
 * A ValueComparer that also carries a name, serialized as JSON "name".
 */
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Model
{
    public class RuleComparer : ValueComparer
    {
        public RuleComparer(string name)
        {
            Name = name;
        }

        [JsonPropertyName("name")]
        public string Name { get; set; }
    }
}
