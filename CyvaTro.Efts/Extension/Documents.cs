using CyvaTro.Efts.Standard;
using System.Drawing;

namespace CyvaTro.Efts.Extension;

public class Documents
{

    private readonly EftsFile _efts;
    internal Documents(EftsFile efts) => _efts = efts;

    public Type16 this[int position] => _efts.UserDefinedImages[position];

    /// <summary>
    /// Add a blank image to this EFT.
    /// </summary>
    public Type16 Add() => _efts.UserDefinedImages.AddRecord();

    /// <summary>
    /// Add an existing image to an existing EFT.
    /// This will replace any existing image.
    /// </summary>
    public Type16 Add(byte[] imageData)
    {
        // The guard keeps RemoveAt(0) from running when there are no images.
        if (Count > 0)
            _efts.UserDefinedImages.RemoveAt(0);

        return _efts.UserDefinedImages.AddImage(imageData);
    }

    public Type16 Add(Bitmap bitmap)
    {
        // Like the byte[] overload, this removes only the image at position 0 before adding, so at
        // most one existing image is replaced.
        if (Count > 0)
            _efts.UserDefinedImages.RemoveAt(0);

        return _efts.UserDefinedImages.AddImage(bitmap);
    }

    public int Count => _efts.UserDefinedImages.Count;
}
