/*
 * Reads the raw request body as text or bytes, and checks the Accept header for a media type.
 */
using System.IO;
using System.Net.Http;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.Net.Http.Headers;

namespace CyvaTro.Integration.Common.Extensions;

public static class HttpRequestExtensions
{
    public static async Task<string> GetRawBodyStringAsync(this HttpRequest request, Encoding? encoding = null)
    {
        encoding ??= Encoding.UTF8;

        // The reader is disposed along with the body stream, which is read from its current
        // position and not rewound. A second read therefore gets nothing back unless the caller
        // has enabled buffering and reset the position.
        using var reader = new StreamReader(request.Body, encoding);

        return await reader.ReadToEndAsync();
    }

    public static async Task<byte[]> GetRawBodyBytesAsync(this HttpRequest request)
    {
        // 2048 is only the starting capacity, and the stream grows for larger bodies.
        await using var ms = new MemoryStream(2048);
        await request.Body.CopyToAsync(ms);
        return ms.ToArray();
    }

    public static bool AcceptsMediaType(this HttpRequest request, string mediaType)
    {
        var headers = request.GetTypedHeaders();
        var accepts = headers.Accept;

        if (accepts == null)
            return false;

        return accepts.Any(x => x.MediaType != null && x.MediaType.Value.Equals(mediaType, StringComparison.OrdinalIgnoreCase));
    }
}
