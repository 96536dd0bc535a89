/*
 * Turns an 8-bit bitmap into a SegmentationResult by way of the native image processor.
 * ProcessImage checks its arguments, fills a native parameter structure from the bitmap size and
 * the CaptureOptions, locks the bitmap's pixels, copies the structure into unmanaged memory and
 * calls i3ProcessImage with ProcessingCallback. The native side calls back with its result, and
 * the callback copies the detected prints, region points and edges into managed objects. It stores
 * the built result in an instance field, which ProcessImage returns after the native call ends, so
 * the field is shared by every call made on one instance. RecalculateRegion is static and hands
 * its work to RecalculateRegionResult.
 */
using CyvaTro.Libraries.SelvoNia.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.InteropServices;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Provides functionality for processing images.
    /// </summary>
    public class ImageProcessor
    {
        /// <summary>
        /// Written only by ProcessingCallback and read by ProcessImage once the native call
        /// returns; ProcessImage sets it to null before each call.
        /// </summary>
        SegmentationResult segmentationResult;

        /// <summary>
        /// Passed to the native processor as the callback; result points to a native result
        /// structure, and data is not read here.
        /// </summary>
        void ProcessingCallback(IntPtr result, IntPtr data)
        {
            // Get the result information
            NativeProcessImageResult nativeProcessImageResult = new NativeProcessImageResult();
            // The object overload of PtrToStructure fills the existing class instance in place
            // from the unmanaged memory.
            Marshal.PtrToStructure(result, nativeProcessImageResult);
            NativeSegmentationData nativeSegmentationData = nativeProcessImageResult.SegmentationData;

            // Get segmented prints (if any)
            List<SegmentedPrint> segmentedPrints = new List<SegmentedPrint>(nativeSegmentationData.DetectedPrintCount);
            // With a count of zero the list stays empty and the pointer walk is skipped.
            if (nativeSegmentationData.DetectedPrintCount > 0)
            {
                // The native prints lie one after another in memory, so the pointer starts at the
                // first one and moves forward by the size the native data reports.
                IntPtr detectedPrintPointer = nativeSegmentationData.DetectedPrints;
                for (int index = 0; index < nativeSegmentationData.DetectedPrintCount; index++)
                {
                    NativeSegmentedPrint nativeSegmentedPrint = new NativeSegmentedPrint();
                    Marshal.PtrToStructure(detectedPrintPointer, nativeSegmentedPrint);

                    List<Point> segmentedPoints = new List<Point>(nativeSegmentedPrint.RegionCount);
                    // Region points come as two parallel int arrays of X and Y values, each
                    // RegionCount long; for a count of 3 the points are (x0,y0), (x1,y1) and
                    // (x2,y2).
                    if (nativeSegmentedPrint.RegionCount > 0)
                    {
                        int[] regionX = new int[nativeSegmentedPrint.RegionCount];
                        int[] regionY = new int[nativeSegmentedPrint.RegionCount];
                        Marshal.Copy(nativeSegmentedPrint.RegionX, regionX, 0, regionX.Length);
                        Marshal.Copy(nativeSegmentedPrint.RegionY, regionY, 0, regionY.Length);

                        for (int regionIndex = 0; regionIndex < regionX.Length; regionIndex++)
                        {
                            segmentedPoints.Add(new Point(regionX[regionIndex], regionY[regionIndex]));
                        }
                    }

                    // The print's bounds are built from its Left, Top, Width and Height fields,
                    // and its bitmap handle is passed on unchanged.
                    segmentedPrints.Add(new SegmentedPrint(nativeSegmentedPrint.PrintBitmapHandle, new Rectangle(nativeSegmentedPrint.Left, nativeSegmentedPrint.Top, nativeSegmentedPrint.Width, nativeSegmentedPrint.Height),
                        nativeSegmentedPrint.FingerType, nativeSegmentedPrint.ImageQuality, segmentedPoints));

                    // Steps past one native element using DetectedPrintSize rather than the
                    // managed size; for example, a pointer at 0x1000 with a size of 64 moves to
                    // 0x1040. ToInt64 is used in a 64-bit process and ToInt32 otherwise.
                    if (Environment.Is64BitProcess)
                        detectedPrintPointer = new IntPtr(detectedPrintPointer.ToInt64() + nativeSegmentationData.DetectedPrintSize);
                    else
                        detectedPrintPointer = (IntPtr)(detectedPrintPointer.ToInt32() + nativeSegmentationData.DetectedPrintSize);
                }
            }

            // Get the detected edges (if any)
            List<DetectedEdge> detectedEdges = new List<DetectedEdge>();
            // Edges are read with the same pattern as prints, stepping by DetectedEdgeSize for
            // each element.
            if (nativeSegmentationData.DetectedEdgeCount > 0)
            {
                IntPtr detectedEdgePointer = nativeSegmentationData.DetectedEdges;
                for (int index = 0; index < nativeSegmentationData.DetectedEdgeCount; index++)
                {
                    NativeDetectedEdge nativeDetectedEdge = new NativeDetectedEdge();
                    Marshal.PtrToStructure(detectedEdgePointer, nativeDetectedEdge);

                    detectedEdges.Add(new DetectedEdge(nativeDetectedEdge.FrameEdge, nativeDetectedEdge.BottomOrRightMost, nativeDetectedEdge.TopOrLeftMost));

                    if (Environment.Is64BitProcess)
                        detectedEdgePointer = new IntPtr(detectedEdgePointer.ToInt64() + nativeSegmentationData.DetectedEdgeSize);
                    else
                        detectedEdgePointer = (new IntPtr(detectedEdgePointer.ToInt32() + nativeSegmentationData.DetectedEdgeSize));
                }
            }

            // Create the segmentation result
            segmentationResult = new SegmentationResult(nativeSegmentationData.DetectedHand, detectedEdges, segmentedPrints, nativeSegmentationData.DetectedOrientation,
                nativeSegmentationData.QualityCalculated);
        }

        /// <summary>
        /// Processes an image.
        /// </summary>
        /// <param name="image">The image to process.</param>
        /// <param name="options">The options.</param>
        /// <param name="isDownsampled">if set to <c>true</c> [is downsampled].</param>
        /// <param name="forFrame">if set to <c>true</c> [for frame].</param>
        /// <returns>The results of the image processing.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the options parameter is null.</exception>
        /// <exception cref="System.ArgumentException">Thrown if the processing options were invalid.</exception>
        /// <exception cref="System.OutOfMemoryException">Thrown if insufficient memory if available to process the image.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown if the image parameter is null.</exception>
        public SegmentationResult ProcessImage(Bitmap image, CaptureOptions options, bool isDownsampled, bool forFrame)
        {
            // Both arguments are checked before any unmanaged memory is allocated or any pixels
            // are locked.
            if (image is null)
                throw new ArgumentNullException(nameof(image), string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, nameof(image)));
            if (options is null)
                throw new ArgumentNullException(nameof(options), string.Format(CultureInfo.InvariantCulture, Resources.StrParameterCantBeNull, nameof(options)));

            NativeProcessImageParams parameters = new NativeProcessImageParams();
            // The structure's own marshalled size is stored in it, so the native side receives the
            // size of the layout it is given.
            parameters.Size = Marshal.SizeOf(parameters);
            parameters.ImageHeight = image.Height;
            parameters.ImageWidth = image.Width;
            // The resolution is always passed as 500, whatever resolution the bitmap itself
            // carries.
            parameters.Resolution = 500;
            parameters.IsDownsampled = isDownsampled;
            parameters.ExtendedPrintType = options.ExtendedPrintType;
            parameters.PerformUpsideDownDetection = options.PerformUpsideDownDetection;
            // forFrame chooses between the per-frame and capture-end settings; the same choice
            // also decides NFIQ calculation and print image extraction below.
            parameters.Segment = forFrame ? options.SegmentPerFrame : options.SegmentCaptureEnd;
            parameters.CalculateNfiq = forFrame ? options.NfiqPerFrame : options.NfiqCaptureEnd;
            parameters.ExtractPrintImages = forFrame ? options.ExtractPrintImagesPerFrame : options.ExtractPrintImagesCaptureEnd;
            parameters.SegmentationSpecifiedHand = options.SpecifiedHand;
            parameters.SegmentationLeftFinger = options.TwoFingerLeft;
            parameters.SegmentationRightFinger = options.TwoFingerRight;
            // The missing-finger structure also carries its own marshalled size.
            parameters.MissingFingers = new LiveScanExternals.NativeMissingFingers();
            parameters.MissingFingers.Size = Marshal.SizeOf(parameters.MissingFingers);
            // Each listed finger sets its own flag; a duplicate sets the same flag again, and
            // finger types not named in the switch leave every flag unchanged.
            foreach (FingerType missingFinger in options.MissingFingers)
            {
                switch (missingFinger)
                {
                    case FingerType.LeftIndex:
                        parameters.MissingFingers.LeftIndex = true;
                        break;
                    case FingerType.LeftLittle:
                        parameters.MissingFingers.LeftLittle = true;
                        break;
                    case FingerType.LeftMiddle:
                        parameters.MissingFingers.LeftMiddle = true;
                        break;
                    case FingerType.LeftRing:
                        parameters.MissingFingers.LeftRing = true;
                        break;
                    case FingerType.LeftThumb:
                        parameters.MissingFingers.LeftThumb = true;
                        break;
                    case FingerType.RightIndex:
                        parameters.MissingFingers.RightIndex = true;
                        break;
                    case FingerType.RightLittle:
                        parameters.MissingFingers.RightLittle = true;
                        break;
                    case FingerType.RightMiddle:
                        parameters.MissingFingers.RightMiddle = true;
                        break;
                    case FingerType.RightRing:
                        parameters.MissingFingers.RightRing = true;
                        break;
                    case FingerType.RightThumb:
                        parameters.MissingFingers.RightThumb = true;
                        break;
                }
            }

            // Lock the image memory
            segmentationResult = null;
            // The whole bitmap is locked read-only as 8bpp indexed; the pixels stay locked until
            // the outer finally calls UnlockBits, even when the native call throws.
            BitmapData imageData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly,
                PixelFormat.Format8bppIndexed);
            try
            {
                // Now that we have the image data, let's process it
                parameters.imageData = imageData.Scan0;
                // The stride is passed with Scan0 because rows can be padded, so row n starts at
                // Scan0 plus n times Stride and not at n times Width.
                parameters.ImageStride = imageData.Stride;

                // The buffer is allocated only after every field is set, and the inner finally
                // frees it on every path, including the throws below.
                IntPtr hglobalPtr = Marshal.AllocHGlobal(Marshal.SizeOf(parameters));
                try
                {
                    // Convert to pointer
                    Marshal.StructureToPtr(parameters, hglobalPtr, false);

                    // Run the processing with the alt processing method
                    ResultCode status = (Environment.Is64BitProcess ? LiveScanExternals.NativeMethods64.i3ProcessImage(hglobalPtr, ProcessingCallback, IntPtr.Zero) :
                        LiveScanExternals.NativeMethods.i3ProcessImage(hglobalPtr, ProcessingCallback, IntPtr.Zero));
                    // Only InvalidParameter and OutOfMemory become exceptions; any other status
                    // falls through, and whatever the callback stored is returned.
                    switch (status)
                    {
                        case ResultCode.InvalidParameter:
                            throw new ArgumentException(Resources.StrProcessingInvalidOptions);
                        case ResultCode.OutOfMemory:
                            throw new OutOfMemoryException(Resources.StrInsufficientMemory);
                    }
                    Marshal.PtrToStructure(hglobalPtr, parameters);
                }
                finally
                {
                    // Free the pointers
                    Marshal.FreeHGlobal(hglobalPtr);
                }
            }
            finally
            {
                // Unlock the memory
                image.UnlockBits(imageData);
            }

            // This is null if the native call returned without invoking ProcessingCallback.
            return segmentationResult;
        }

        /// <summary>Recalculates the quality of the region.</summary>
        /// <param name="image">The image.</param>
        /// <param name="region">The region.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">Thrown if the image parameter is null.</exception>
        /// <exception cref="System.OutOfMemoryException">Thrown if there is insufficient memory for the operation.</exception>
        public static RecalculateRegionResult RecalculateRegion(Bitmap image, Rectangle region)
        {
            // A new result object is created for each call, so this static method keeps no state
            // between calls.
            RecalculateRegionResult recalculateRegionResult = new RecalculateRegionResult();

            // Each catch below rethrows the same exception, so these types, and any others from
            // Recalculate, reach the caller unchanged.
            try
            {
                recalculateRegionResult.Recalculate(image, region);
            }
            catch (ArgumentNullException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (LibraryErrorException)
            {
                throw;
            }

            // Returns the object that Recalculate filled in place.
            return recalculateRegionResult;
        }
    }
}
