/*
 * Checks the face-framing math. FaceQueue averages recent face rectangles in a 640 x 480 frame,
 * frames a fixed-aspect portrait around the average and gives a prompt for the subject.
 * ToImagePixels maps a rectangle drawn over an on-screen photo back to image pixels, clipped to
 * the photo.
 */
using System.Drawing;
using CyvaTro.Photograph.Extensions;
using CyvaTro.Photograph.Face.Models;
using Xunit;

namespace CyvaTro.Tests.SignaturePhoto;

public class FaceGeometryTests
{
    private static FaceQueue Queue(params Rectangle[] faces)
    {
        // Aspect 0.75 is portrait width over height. Each call builds a new queue, so no faces
        // carry over between tests.
        var queue = new FaceQueue(0.75f, new Size(640, 480));
        foreach (var face in faces)
            queue.Push(face);
        return queue;
    }

    [Fact]
    public void FaceQueue_AveragesTheLatestFaces_AndFramesThePortraitAroundThem()
    {
        var queue = Queue(new Rectangle(0, 0, 10, 10), new Rectangle(0, 0, 10, 10),
            new Rectangle(90, 90, 100, 100), new Rectangle(110, 110, 100, 100), new Rectangle(90, 90, 100, 100),
            new Rectangle(110, 110, 100, 100), new Rectangle(90, 90, 100, 100), new Rectangle(110, 110, 100, 100));

        // The two 10 x 10 faces pushed first do not pull the average down. The later faces
        // alternate between 90 and 110, so x and y average to 100.
        Assert.Equal(new Rectangle(100, 100, 100, 100), queue.Rectangle);
        // head from 20% above to 20% below the face, width by the aspect ratio, centred on the face
        Assert.Equal(new Rectangle(97, 80, 105, 140), queue.Portrait);
        Assert.Equal(20, queue.StandardDeviation);
        Assert.Null(queue.Message);
    }

    [Theory]
    [InlineData(300, 200, 50, 50, "Too Far")]
    [InlineData(0, 0, 640, 480, "Too Close")]
    [InlineData(0, 200, 100, 100, "Move Left")]
    [InlineData(560, 200, 100, 100, "Move Right")]
    [InlineData(300, 10, 100, 100, "Move Down")]
    [InlineData(300, 380, 100, 100, "Move Up")]
    public void FaceQueue_TellsHowToMove(int x, int y, int width, int height, string message)
    {
        // Each case pushes one face, and its size or position alone selects the prompt.
        Assert.Equal(message, Queue(new Rectangle(x, y, width, height)).Message);
    }

    [Fact]
    public void FaceQueue_WithoutFaces_HasNoMessageNorSpread()
    {
        var queue = Queue();

        Assert.Equal(string.Empty, queue.Message);
        Assert.Null(queue.StandardDeviation);
        Assert.Equal(Rectangle.Empty, queue.Rectangle);
    }

    // The photo (400 x 300 pixels) is shown at (50, 20), 200 x 150 on screen: half scale.
    private static readonly RectangleF Shown = new(50, 20, 200, 150);
    private static readonly Size Pixels = new(400, 300);

    /// <summary>
    /// Scale is 400 / 200 = 2, so (100, 45) maps to ((100 - 50) x 2, (45 - 20) x 2) = (100, 50).
    /// (30, 10) gives (-40, -20, 120, 160), clipped to (0, 0, 80, 140). (220, 150) gives (340,
    /// 260), clipped to 60 x 40 by the 400 x 300 edge.
    /// </summary>
    [Theory]
    [InlineData(100, 45, 60, 80, 100, 50, 120, 160)]
    [InlineData(30, 10, 60, 80, 0, 0, 80, 140)]
    [InlineData(220, 150, 60, 80, 340, 260, 60, 40)]
    public void CropTarget_MapsToImagePixels_ClippedToThePhoto(float x, float y, float width, float height, int px, int py, int pwidth, int pheight)
    {
        Assert.Equal(new Rectangle(px, py, pwidth, pheight), new RectangleF(x, y, width, height).ToImagePixels(Shown, Pixels));
    }
}
