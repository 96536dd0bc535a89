/*
 * HTTP content that wraps a byte array and labels it application/octet-stream.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace CyvaTro.Integration.Common.HttpContent;

public class OctetContent : ByteArrayContent
{
    public OctetContent(byte[] content) : base(content)
    {
        this.Headers.ContentType = MediaTypeHeaderValue.Parse("application/octet-stream");
    }
}
