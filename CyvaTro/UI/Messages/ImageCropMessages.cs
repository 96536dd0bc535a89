/*
 * Message types for the crop editor. Mouse down, mouse up, drag, resize and rotate notices for a
 * crop border each carry an object Key naming that border, and there is also an empty change
 * notice.
 */
namespace CyvaTro.UI.Messages
{
    /// <summary>A crop region changed; the crop regions hold the new values.</summary>
    public class ImageCropUpdatedMessage
    {
    }

    public class CropBorderMouseDownMessage
    {
        public object Key { get; set; }
    }

    public class CropBorderMouseUpMessage
    {
        public object Key { get; set; }
    }

    public class CropBorderDraggedMessage
    {
        public object Key { get; set; }

        public double DeltaX { get; set; }

        public double DeltaY { get; set; }
    }

    public class CropBorderResizedMessage
    {
        public object Key { get; set; }
    }

    public class CropBorderRotatedMessage
    {
        public object Key { get; set; }

        public double Rotation { get; set; }
    }
}
