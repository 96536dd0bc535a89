/*
 * Exposes one camera instance through a read-only property.
 */
namespace CyvaTro.Photograph.Abstract;

public interface IWebCameraFactory
{
    IWebCam WebCamera { get; }
}
