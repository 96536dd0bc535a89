/*
 * Crops a photo around a detected face. Find decodes bytes when needed, asks the detector for a
 * rectangle and hands it to the cropper. It falls back to the uncropped input when detection is
 * switched off, finds nothing or throws.
 */
using CyvaTro.Photograph.Face.Abstract;
using CyvaTro.Photograph.Models;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;

namespace CyvaTro.Photograph.Face.Emgu.Services;

[Export(typeof(ICropFace))]
public class CropFace : ICropFace
{
    private readonly ICropPhoto _cropPhoto;
    private readonly IDetectFace _detectFace;
    private readonly CameraSettings _cameraSettings;
    [ImportingConstructor]
    public CropFace(IDetectFace detectFace, ICropPhoto cropPhoto, CameraSettings cameraSettings)
    {
        _detectFace = detectFace;
        _cropPhoto = cropPhoto;
        _cameraSettings = cameraSettings;
    }
    /// <summary>
    /// The catch has no filter, so any exception from detection or cropping returns the input
    /// bitmap unchanged instead of propagating.
    /// </summary>
    public Bitmap Find(Bitmap bitmap)
    {
        if (_cameraSettings.DetectFace == false)
        {
            return bitmap;
        }
        try
        {
            var faceRectangle = _detectFace.Detect(bitmap);
            if (faceRectangle == null)
            {
                return bitmap;
            }
            return _cropPhoto.Crop(bitmap, faceRectangle.Value);
        }
        catch
        {
            return bitmap;
        }
    }

    public Bitmap Find(byte[] bytes)
    {
        return Find(CreateImageFromBytesArray(bytes));
    }
    /// <summary>
    /// Wraps the decoded image in a new Bitmap so Find(byte[]) can pass a Bitmap to the detector.
    /// </summary>
    public Bitmap CreateImageFromBytesArray(byte[] bytes)
    {
        return new Bitmap(Image.FromStream(new MemoryStream(bytes)));
    }
}
