/*
 * Turns the strokes on a WPF InkCanvas into signature data when a SignatureGrabMessage arrives.
 * Depending on AdministrationSettings.UseBMPFormatForSignatures, the strokes become either a
 * bitmap or a compact vector byte stream. The result is stored in the open EFTS file under the
 * SignatureType that OnPageEnter set, and an Official signature is also copied to the current
 * user. The view must assign InkCanvas before a grab arrives. After a grab, or when the canvas is
 * empty, the imported Go Back command navigates away, and OnPageLeave ends the messenger
 * registration.
 */
using CommunityToolkit.Mvvm.Messaging;
using CyvaTro.Abstract;
using CyvaTro.Concrete;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Extensions;
using CyvaTro.Models;
using CyvaTro.Signature.Messages;
using CyvaTro.UI.Abstract;
using CyvaTro.UI.ViewModel;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CyvaTro.Signature.ViewModel
{
    /// <summary>
    /// NonShared means each import gets a new instance, and each instance registers its own grab
    /// handler in the constructor.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(CaptureInkViewModel))]
    public class CaptureInkViewModel : ViewModelBase, IViewModelPage
    {
        private readonly IMessageBox _messageBox;
        private readonly IEftsFileInfo _eftsFileInfo;
        private readonly AdministrationSettings _administrationSettings;
        private readonly ICurrentUser _currentUser;

        [ImportingConstructor]
        public CaptureInkViewModel(
            IEftsFileInfo eftsFileInfo, 
            IMessageBox messageBox, 
            AdministrationSettings administrationSettings,
            ICurrentUser currentUser
        )
        {
            _eftsFileInfo = eftsFileInfo;
            _messageBox = messageBox;
            _administrationSettings = administrationSettings;
            _currentUser = currentUser;

            // Any exception thrown while building or storing the signature is shown in an error
            // box titled "Cannot Capture Signature" rather than escaping the messenger.
            WeakReferenceMessenger.Default.Register<SignatureGrabMessage>(this, (a, r) =>
            {
                try
                {
                    HandleSignatureGrabMessage();
                }
                catch (Exception ex)
                {
                    _messageBox.ShowError(ex.Message, "Cannot Capture Signature");
                }
            });
        }

        [Import("Go Back")]
        public ICommand GoBackCommand { get; set; }

        void HandleSignatureGrabMessage()
        {
            // An empty canvas stores nothing, so any signature already in the file stays as it
            // was.
            if (InkCanvas.Strokes.Count == 0)
            {
                GoBackCommand.Execute(null);
                return;
            }
            // In BMP mode the bitmap is stored uncompressed and the user receives its byte-array
            // encoding. Otherwise the same vector bytes go to both the file and the user.
            if (_administrationSettings.UseBMPFormatForSignatures)
            {
                var bitmap = CreateBitmapSignatureData();
                _eftsFileInfo.EftsFile.Signatures.Set(SignatureType, SignatureCompression.Uncompressed, bitmap);
                if (SignatureType == SignatureType.Official)
                    _currentUser.Signature = Bitmaps.GetByteArray(bitmap);
            }
            else
            {
                var signature = CreateSignatureData();
                _eftsFileInfo.EftsFile.Signatures.Set(SignatureType, SignatureCompression.VectorData, signature);
                if (SignatureType == SignatureType.Official)
                    _currentUser.Signature = signature;
            }
            GoBackCommand.Execute(null);
        }

        byte[] CreateSignatureData()
        {
            return GetVectorSignatureData();
        }

        Bitmap CreateBitmapSignatureData()
        {
            // These bounds span every stylus point of every stroke. Max and Min need at least one
            // stroke, which the Count check in HandleSignatureGrabMessage ensures.
            var maxX = (float)InkCanvas.Strokes.Max(a => a.StylusPoints.Max(x => x.X));
            var maxY = (float)InkCanvas.Strokes.Max(a => a.StylusPoints.Max(x => x.Y));
            var minX = (float)InkCanvas.Strokes.Min(a => a.StylusPoints.Min(x => x.X));
            var minY = (float)InkCanvas.Strokes.Min(a => a.StylusPoints.Min(x => x.Y));
            var signatureBounds = new RectangleF(minX, minY, maxX - minX, maxY - minY);
            // Inflate adds 20 on each side: ink spanning x 100 to 300 gives X = 80 and Width =
            // 240.
            signatureBounds.Inflate(20, 20);

            // The int casts drop any fractional part of the inflated width and height.
            var output = new Bitmap((int)signatureBounds.Width, (int)signatureBounds.Height);
            using (var grph = Graphics.FromImage(output))
            {
                // The canvas is painted white first so the black ink sits on an opaque background.
                using (var brush = new SolidBrush(System.Drawing.Color.White))
                    grph.FillRectangle(brush, 0, 0, output.Width, output.Height);

                grph.SmoothingMode = SmoothingMode.AntiAlias;
                using (var pen = new System.Drawing.Pen(System.Drawing.Color.Black, 2))
                {
                    pen.StartCap = pen.EndCap = LineCap.Round;
                    foreach (var stroke in InkCanvas.Strokes)
                    {
                        // Each point is shifted by the bounds origin, so the ink's top-left lands
                        // 20 pixels inside the image: a point (100, 50) with bounds at (80, 30)
                        // becomes (20, 20).
                        var points = stroke.StylusPoints.Select(stylusPoint =>
                            new PointF((float)stylusPoint.X - signatureBounds.X, (float)stylusPoint.Y - signatureBounds.Y)).ToArray();
                        // DrawLines needs at least two points, so a single-point stroke such as a
                        // tap is drawn as a 2-pixel dot instead.
                        if (points.Length > 1)
                            grph.DrawLines(pen, points);
                        else if (points.Length == 1)
                            grph.FillEllipse(System.Drawing.Brushes.Black, points[0].X - 1, points[0].Y - 1, 2, 2);
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Encodes every stylus point as 5 bytes: x as a big-endian 16-bit value, then y the same
        /// way, then 254 between points or 255 after a stroke's last point. With no strokes the
        /// result is an empty array.
        /// </summary>
        byte[] GetVectorSignatureData()
        {
            if (InkCanvas.Strokes.Count() == 0)
                return new byte[0];

            var minX = InkCanvas.Strokes.Min(a => a.StylusPoints.Min(b => b.X));
            var maxX = InkCanvas.Strokes.Min(a => a.StylusPoints.Max(b => b.X));
            var minY = InkCanvas.Strokes.Min(a => a.StylusPoints.Min(b => b.Y));
            var baseline = InkCanvas.Strokes.Min(a => a.StylusPoints.Max(b => b.Y));

            // Coordinates are multiplied by 4 and truncated by the short cast: with minX 10, a
            // point at X 35.3 gives x = 101, written as bytes 0 and 101.
            var resolution = 4.0;
            var maxHeight = baseline * resolution;

            var data = new List<byte>();
            foreach (var stroke in InkCanvas.Strokes)
            {
                var lastPoint = stroke.StylusPoints.Last();
                foreach (var point in stroke.StylusPoints)
                {
                    short x = (short)((point.X - minX) * resolution);
                    data.Add((byte)(x >> 8));
                    data.Add((byte)x);
                    // The y value is measured down from maxHeight, so a larger canvas Y gives a
                    // smaller value: with baseline 50 (maxHeight 200) and Y 40, y = (200 - 40) * 4
                    // = 640, written as bytes 2 and 128.
                    short y = (short)((maxHeight - point.Y) * resolution);
                    data.Add((byte)(y >> 8));
                    data.Add((byte)y);

                    if (point == lastPoint)
                        data.Add(255); //Add a stroke terminator
                    else
                        data.Add(254); //Add a point delimiter
                }
            }

            return data.ToArray();
        }

        /// <summary>
        /// Assigned by the view; both encoders read its strokes directly.
        /// </summary>
        public InkCanvas InkCanvas { get; set; }

        /// <summary>
        /// Holds default(SignatureType) until OnPageEnter receives a SignatureType parameter.
        /// </summary>
        private SignatureType SignatureType { get; set; }

        public string Heading
        {
            // Official shows the official's heading; every other type shows the applicant's
            // heading.
            get => SignatureType == SignatureType.Official ? Properties.Resources.OfficialsSignature : Properties.Resources.ApplicantsSignature;
        }

        public void OnPageEnter(object parameter = null)
        {
            // A null or non-SignatureType parameter leaves the previous type in place.
            if (parameter is SignatureType)
            {
                SignatureType = (SignatureType)parameter;
            }
        }    
     
        public void OnPageLeave()
        {
            // Unregistering stops this instance from handling grabs that are meant for a later
            // capture page.
            WeakReferenceMessenger.Default.Unregister<SignatureGrabMessage>(this);
        }
    }
}
