/*
 * A value comparer that carries a mask string, written to JSON under the name "mask".
 */
using System.Text.Json.Serialization;

namespace CyvaTro.Efts.Model;

public class MaskComparer : ValueComparer
{
    public MaskComparer(string mask)
    {
        Mask = mask;
    }
    
    [JsonPropertyName("mask")]
    public string Mask { get; set; }
}
