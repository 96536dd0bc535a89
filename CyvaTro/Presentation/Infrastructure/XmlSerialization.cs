/*
 * Converts objects to and from indented XML text with DataContractSerializer. The type argument
 * chooses the data contract in both directions, so reading back needs the same T that was used for
 * writing.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace CyvaTro.Presentation.Infrastructure
{
    /// <summary>
    /// XML (data contract) form of objects kept in the tables folder, e.g. dictionaries and key/value arrays.
    /// </summary>
    public static class XmlSerialization
    {
        public static string SerializeToXml<T>(this T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            var builder = new StringBuilder();
            // Disposing the writer flushes the buffered XML into the builder, so the builder is
            // read only after the using block.
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Indent = true }))
            {
                serializer.WriteObject(writer, value);
            }
            return builder.ToString();
        }

        public static T DeserializeFromXml<T>(this string xml)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                return (T)serializer.ReadObject(reader);
            }
        }
    }
}
