using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Runtime.InteropServices;
using IBscanUltimate.DLL;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Libraries.IntegratedBiometrics.Services;

namespace CyvaTro.Fingerprint.IntegratedBiometrics
{
    [Export(typeof(FingercyvaTroner))]
    [ExportMetadata("Name", "Watson")]
    public class Watson : IntegratedBiometricsScanner
    {
        private IBSU_ImageData _twoFingerImage;
        private byte[] _twoFingerImageData;

        public Watson()
        {
            Beep = new BeepComputer();
            Lights = new LightsNone();
            Overlays = new Overlays(ScannerSdk);
            ErrorMessages = new ErrorMessages();
        }

        public override string DeviceType => "WATSON MINI";
        public override bool IsTwoFingerScanner => true;

        protected override void StitchSegmentsIntoSlap(ref IBSU_ImageData image, ref Size imageSize, ref FingerprintSegment[] fingerprintSegments)
        {
            switch (FingerPosition)
            {
                case CyvaTro.Efts.Enums.FingerPosition.RightIndexMiddle:
                    if (!Annotations.Exists(CyvaTro.Efts.Enums.FingerPosition.RightRingLittle))
                    {
                        _twoFingerImage = image;
                        _twoFingerImageData = CopyImage(image.Buffer, imageSize);
                        return;
                    }
                    FingerPosition = CyvaTro.Efts.Enums.FingerPosition.RightRingLittle;
                    break;
                case CyvaTro.Efts.Enums.FingerPosition.LeftIndexMiddle:
                    if (!Annotations.Exists(CyvaTro.Efts.Enums.FingerPosition.LeftRingLittle))
                    {
                        _twoFingerImage = image;
                        _twoFingerImageData = CopyImage(image.Buffer, imageSize);
                        return;
                    }
                    FingerPosition = CyvaTro.Efts.Enums.FingerPosition.LeftRingLittle;
                    break;
                case CyvaTro.Efts.Enums.FingerPosition.RightRingLittle:
                case CyvaTro.Efts.Enums.FingerPosition.LeftRingLittle:
                    break;
                default:
                    return;
            }

            var handle = new GCHandle();
            if (_twoFingerImage.Width > 0 && _twoFingerImageData != null)
            {
                try
                {
                    handle = GCHandle.Alloc(_twoFingerImageData, GCHandleType.Pinned);
                    _twoFingerImage.Buffer = handle.AddrOfPinnedObject();
                    image = ScannerSdk.CombineImage(FingerPosition.GetSide(), _twoFingerImage, image);
                    imageSize = new Size((int)image.Width, (int)image.Height);
                }
                finally
                {
                    handle.Free();
                }
            }
            _twoFingerImageData = null;
            if (FingerPosition == CyvaTro.Efts.Enums.FingerPosition.RightRingLittle)
            {
                FingerPosition = CyvaTro.Efts.Enums.FingerPosition.RightFourFingers;
            }
            if (FingerPosition == CyvaTro.Efts.Enums.FingerPosition.LeftRingLittle)
            {
                FingerPosition = CyvaTro.Efts.Enums.FingerPosition.LeftFourFingers;
            }
        }
    }
}
