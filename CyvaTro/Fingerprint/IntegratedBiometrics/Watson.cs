/*
 * Builds a four-finger slap on a two-finger scanner from two captures: a hand's index-middle image
 * is kept, and when the ring-little image of that hand arrives the SDK's CombineImage joins the
 * two. StitchSegmentsIntoSlap runs inside the base class's result handler, and the FingerPosition
 * it leaves behind decides whether the base raises a capture event or moves on to the next finger.
 */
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
        /// <summary>
        /// Holds the index-middle half between the two captures; its Buffer is repointed at
        /// _twoFingerImageData when the halves are combined.
        /// </summary>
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
                case CyvaTro.Efts.Enums.FingerPosition.PlainRightIndexMiddle:
                    // Without a PlainRightRingLittle annotation the half is stored and the
                    // position stays index-middle, so the base moves to the next finger; otherwise
                    // the position becomes ring-little and the combine path below runs.
                    if (!Annotations.Exists(CyvaTro.Efts.Enums.FingerPosition.PlainRightRingLittle))
                    {
                        _twoFingerImage = image;
                        _twoFingerImageData = CopyImage(image.Buffer, imageSize);
                        return;
                    }
                    FingerPosition = CyvaTro.Efts.Enums.FingerPosition.PlainRightRingLittle;
                    break;
                case CyvaTro.Efts.Enums.FingerPosition.PlainLeftIndexMiddle:
                    if (!Annotations.Exists(CyvaTro.Efts.Enums.FingerPosition.PlainLeftRingLittle))
                    {
                        _twoFingerImage = image;
                        _twoFingerImageData = CopyImage(image.Buffer, imageSize);
                        return;
                    }
                    FingerPosition = CyvaTro.Efts.Enums.FingerPosition.PlainLeftRingLittle;
                    break;
                case CyvaTro.Efts.Enums.FingerPosition.PlainRightRingLittle:
                case CyvaTro.Efts.Enums.FingerPosition.PlainLeftRingLittle:
                    break;
                default:
                    return;
            }

            // The managed copy is pinned so its address stays fixed while CombineImage reads it,
            // and the handle is freed in finally even if combining throws.
            var handle = new GCHandle();
            // A width above zero and non-null data mean an index-middle half is waiting; without
            // one the current image passes through unchanged.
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
            // Clearing the data keeps the same half from being combined into a later slap; the
            // position then becomes the four-finger slap so the base class raises a capture event.
            _twoFingerImageData = null;
            if (FingerPosition == CyvaTro.Efts.Enums.FingerPosition.PlainRightRingLittle)
            {
                FingerPosition = CyvaTro.Efts.Enums.FingerPosition.PlainRightFour;
            }
            if (FingerPosition == CyvaTro.Efts.Enums.FingerPosition.PlainLeftRingLittle)
            {
                FingerPosition = CyvaTro.Efts.Enums.FingerPosition.PlainLeftFour;
            }
        }
    }
}
