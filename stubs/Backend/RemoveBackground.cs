// Stand-in for the background-removal web service (remove.bg) that the "Photo Remove Background" command posts to:
// POST {RemoveBackgroundSettings.Url}/v1.0/removebg, header X-Api-Key, multipart image_file, size, bg_color, format.
// It takes the colour of the image's border as the background and paints every pixel reached from the border that is
// close to it with bg_color, then answers the JPEG. Errors answer the service's JSON form {"errors":[{"title":...}]}.
using BitMiracle.LibJpeg;

namespace CyvaTro.Backend.Stub
{
    public static class RemoveBackground
    {
        private const int Tolerance = 48;

        public static async Task<IResult> Handle(HttpRequest request)
        {
            if (string.IsNullOrEmpty(request.Headers["X-Api-Key"]))
                return Error(StatusCodes.Status403Forbidden, "Missing API Key");
            if (!request.HasFormContentType)
                return Error(StatusCodes.Status400BadRequest, "No image given");

            var form = await request.ReadFormAsync();
            if (form.Files["image_file"] is not { } file)
                return Error(StatusCodes.Status400BadRequest, "No image given");
            string format = form["format"].ToString();
            // Only JPEG is answered here, whereas remove.bg also answers PNG, which its auto
            // format picks for transparent results.
            if (format is not ("" or "auto" or "jpg"))
                return Error(StatusCodes.Status400BadRequest, "Unsupported format: " + format);
            // Six hex digits are required here, whereas remove.bg also takes colour names and
            // leaves the background transparent without bg_color.
            string colour = form["bg_color"].ToString();
            if (colour.Length != 6 || !int.TryParse(colour, System.Globalization.NumberStyles.HexNumber, null, out int rgb))
                return Error(StatusCodes.Status400BadRequest, "Invalid bg_color: " + colour);

            byte[,,] pixels;
            try
            {
                using var stream = file.OpenReadStream();
                using var image = new JpegImage(stream);
                pixels = Read(image);
            }
            catch (Exception)
            {
                return Error(StatusCodes.Status400BadRequest, "Failed to read image");
            }

            Paint(pixels, [(byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb]);
            // The size field is ignored here.
            return Results.Bytes(Write(pixels), "image/jpeg");
        }

        private static IResult Error(int status, string title) => Results.Json(new { errors = new[] { new { title } } }, statusCode: status);

        private static byte[,,] Read(JpegImage image)
        {
            var pixels = new byte[image.Height, image.Width, 3];
            for (int y = 0; y < image.Height; y++)
            {
                var row = image.GetRow(y);
                for (int x = 0; x < image.Width; x++)
                {
                    var sample = row.GetAt(x);
                    for (int c = 0; c < 3; c++)
                        pixels[y, x, c] = (byte)sample.GetComponent(sample.ComponentCount == 1 ? 0 : c);
                }
            }
            return pixels;
        }

        private static byte[] Write(byte[,,] pixels)
        {
            int height = pixels.GetLength(0), width = pixels.GetLength(1);
            var rows = new SampleRow[height];
            for (int y = 0; y < height; y++)
            {
                var bytes = new byte[width * 3];
                Buffer.BlockCopy(pixels, y * width * 3, bytes, 0, bytes.Length);
                rows[y] = new SampleRow(bytes, width, 8, 3);
            }
            using var image = new JpegImage(rows, Colorspace.RGB);
            using var memory = new MemoryStream();
            image.WriteJpeg(memory);
            return memory.ToArray();
        }

        /// <summary>
        /// The background is the mean colour of the border; fill from every border pixel close to it.
        /// </summary>
        private static void Paint(byte[,,] pixels, byte[] colour)
        {
            int height = pixels.GetLength(0), width = pixels.GetLength(1);
            var border = new List<(int X, int Y)>();
            for (int x = 0; x < width; x++) { border.Add((x, 0)); border.Add((x, height - 1)); }
            for (int y = 1; y < height - 1; y++) { border.Add((0, y)); border.Add((width - 1, y)); }
            var mean = new double[3];
            foreach (var (x, y) in border)
                for (int c = 0; c < 3; c++) mean[c] += pixels[y, x, c] / (double)border.Count;

            bool Close(int x, int y) => Math.Sqrt(Enumerable.Range(0, 3).Sum(c => Math.Pow(pixels[y, x, c] - mean[c], 2))) <= Tolerance;

            var seen = new bool[height, width];
            var pending = new Stack<(int X, int Y)>(border.Where(p => Close(p.X, p.Y)));
            while (pending.TryPop(out var p))
            {
                if (p.X < 0 || p.Y < 0 || p.X >= width || p.Y >= height || seen[p.Y, p.X] || !Close(p.X, p.Y)) continue;
                seen[p.Y, p.X] = true;
                for (int c = 0; c < 3; c++) pixels[p.Y, p.X, c] = colour[c];
                pending.Push((p.X + 1, p.Y)); pending.Push((p.X - 1, p.Y)); pending.Push((p.X, p.Y + 1)); pending.Push((p.X, p.Y - 1));
            }
        }
    }
}
