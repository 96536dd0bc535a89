using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace CyvaTro.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// The text without the characters that are neither letters, digits nor white space (mask literals and the like).
    /// </summary>
    public static string RemoveSpecialChars(this string text) =>
        text is null ? null : new string(text.Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)).ToArray());

    /// <summary>
    /// Reads an object written by the data contract serializer (e.g. the list tables, arrays of key/value pairs).
    /// </summary>
    public static T DeserializeFromXml<T>(this string xml)
    {
        using var reader = new StringReader(xml);
        using var xmlReader = System.Xml.XmlReader.Create(reader);
        return (T)new DataContractSerializer(typeof(T)).ReadObject(xmlReader);
    }
}
