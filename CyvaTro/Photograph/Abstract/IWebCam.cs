/*
 * Camera contract: started by name and stopped, it raises bitmap events for grabbed images and
 * snapshots and exposes nullable size and frame-rate settings.
 */
using CyvaTro.Concrete;

using System.Drawing;

namespace CyvaTro.Photograph.Abstract;

public interface IWebCam : IDisposable
{
    void Start(string name);

    void Stop();

    event EventHandler<BitmapEventArgs>? ImageGrabbed;

    event EventHandler<BitmapEventArgs> SnapshotGrabbed;

    Size? Size { get; }

    bool IsCapturing { get; }

    Size? VideoResolution { get; set; }

    Size? SnapshotResolution { get; set; }

    int? TargetFps { get; set; }
}
