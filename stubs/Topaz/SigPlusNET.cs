// Stand-in for the Topaz SigPlus .NET pad SDK (SigPlusNET control), which no package registry serves.
// No pad is ever connected here: TabletConnectQuery is false, so the program falls back to on-screen ink capture.
// The control keeps the sizes and tablet state it is given and hands back a blank signature image and an empty SigString.
using System.Drawing;

namespace Topaz
{
    public class SigPlusNET : System.Windows.Forms.Control
    {
        private int _imageXSize = 500;
        private int _imageYSize = 150;
        private int _tabletState;

        public event EventHandler DeviceRemoved;

        public void SetImageXSize(int size) => _imageXSize = size;

        public void SetImageYSize(int size) => _imageYSize = size;

        public void SetTabletXStart(int start) { }

        public void SetTabletYStart(int start) { }

        public void SetJustifyMode(int mode) { }

        public bool TabletConnectQuery() => false;

        public int GetTabletState() => _tabletState;

        public void SetTabletState(int state) => _tabletState = state;

        public void ClearSigWindow(int window) { }

        public Image GetSigImage()
        {
            var bitmap = new Bitmap(_imageXSize, _imageYSize);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.White);
            return bitmap;
        }

        public string GetSigString() => string.Empty;

        protected virtual void OnDeviceRemoved() => DeviceRemoved?.Invoke(this, EventArgs.Empty);
    }
}
