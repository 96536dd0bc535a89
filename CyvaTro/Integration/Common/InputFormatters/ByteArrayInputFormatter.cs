/*
 * MVC input formatter that binds application/octet-stream request bodies to byte[] parameters.
 */
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.Net.Http.Headers;
using System;
using System.IO;
using System.Threading.Tasks;

namespace CyvaTro.Integration.Common.InputFormatters;

public class ByteArrayInputFormatter : InputFormatter
{
    public ByteArrayInputFormatter()
    {
        SupportedMediaTypes.Add(MediaTypeHeaderValue.Parse("application/octet-stream"));
    }

    protected override bool CanReadType(Type type) => type == typeof(byte[]);

    public override async Task<InputFormatterResult> ReadRequestBodyAsync(InputFormatterContext context)
    {
        using var stream = new MemoryStream();
        // The whole body is buffered in memory and returned as one array; an empty body yields an
        // empty array.
        await context.HttpContext.Request.Body.CopyToAsync(stream);
        return await InputFormatterResult.SuccessAsync(stream.ToArray());
    }
}
