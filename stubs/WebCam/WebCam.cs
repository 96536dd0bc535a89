// Stand-in for the web camera (the IWebCam device), which cannot be reached here.
// While started it raises ImageGrabbed with blank white frames of the asked VideoResolution (640x480 if none)
// at TargetFps (15 if none); it takes no snapshots of its own.
using System.ComponentModel.Composition;
using System.Drawing;
using CyvaTro.Concrete;
using CyvaTro.Photograph.Abstract;

namespace CyvaTro.Photograph.Concrete
{
    [Export(typeof(IWebCam))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class WebCam : IWebCam
    {
        private static readonly Size DefaultResolution = new Size(640, 480);
        private Timer _timer;

        public event EventHandler<BitmapEventArgs>? ImageGrabbed;

        public event EventHandler<BitmapEventArgs> SnapshotGrabbed;

        public Size? Size => IsCapturing ? VideoResolution ?? DefaultResolution : null;

        public bool IsCapturing => _timer != null;

        public Size? VideoResolution { get; set; }

        public Size? SnapshotResolution { get; set; }

        public int? TargetFps { get; set; }

        public void Start(string name)
        {
            Stop();
            var period = 1000 / Math.Max(1, TargetFps ?? 15);
            _timer = new Timer(_ => GrabFrame(), null, 0, period);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private void GrabFrame()
        {
            var size = Size;
            if (size == null)
                return;
            var frame = new Bitmap(size.Value.Width, size.Value.Height);
            using (var graphics = Graphics.FromImage(frame))
                graphics.Clear(Color.White);
            ImageGrabbed?.Invoke(this, new BitmapEventArgs(frame));
        }

        public void Dispose() => Stop();
    }
}
