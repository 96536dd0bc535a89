/*
 * Splits a captured slap image into individual fingerprint segments with the segmentation SDK. The
 * SDK is initialized lazily on the first SegmentSlap call from the license file written by
 * SegmentorLicense, and a missing file throws. Initialization state, the last raw image and the
 * last segmentation result are held in static fields. The static Check* methods therefore report
 * on the most recent SegmentSlap call across all instances. Dispose terminates the SDK and clears
 * the initialized flag, so the next segmentation initializes again.
 */
using Fenlaza.ISegLib;
using Fenlaza.ISegLib.Enums;
using Fenlaza.Sdk.Commons;
using CyvaTro.Abstract;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;
using CyvaTro.Efts.Typed;
using CyvaTro.Fingerprint.Segmentation.Abstract;
using CyvaTro.Libraries.Fenlaza.Licensing;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;

namespace CyvaTro.Libraries.Fenlaza.Services;

/// <summary>
/// Segments four/two/single finger slaps using the Fenlaza SDK
/// </summary>
[PartNotDiscoverable] // exported through its subclass in CyvaTro.Fingerprint.Segmentation.Fenlaza.Services, which has the importing constructor
public class FenlazaSegmentation : ISegmentor, IDisposable
{
	private readonly IFileLocations _fileLocations;
	private readonly ISegLib _segmentor;
	/// <summary>
	/// These fields are static, so they are shared by every instance.
	/// </summary>
	private static bool _initialized;
	private static SegmentationResult? _segmentationResult;
	private static RawImage? _rawImage;

	public FenlazaSegmentation(IFileLocations fileLocations, IEftsFileInfo eftsFileInfo)
	{
		_fileLocations = fileLocations;
		_segmentor = ISegLib.Instance;
	}

	/// <summary>
	/// Runs once until Dispose resets _initialized. The license must be set before Init.
	/// </summary>
	private void Initialize()
	{
		if (_initialized)
		{
			return;
		}

		var license = GetLicense();
		_segmentor.SetLicenseContent(license);
		_segmentor.Init();
		_initialized = true;
	}

	private byte[] GetLicense()
	{
		var licenseFile = Path.Combine(_fileLocations.LicenseDirectory, SegmentorLicense.LicenseFile);
		if (File.Exists(licenseFile))
		{
			return File.ReadAllBytes(licenseFile);
		}

		throw new ApplicationException("The innovatrix segmentation license was not found.");
	}

	public FingerprintSegment[] SegmentSlap(Annotations annotations, FingerPosition fingerPosition, byte[] rawData, Size size)
	{
		// Any license-file exception is thrown here, outside the try, so it is not wrapped.
		Initialize();
		var expectedFingerCount = annotations.GetExpectedDigits(fingerPosition);

		try
		{
			const int minFingerCount = 1;
			// The minimum is 1 and the maximum is the finger count for the position, so the SDK
			// may return fewer fingers than expected.
			var maxFingerCount = FingerName.GetFingerCount(fingerPosition);

			_rawImage = new RawImage(rawData, size.Width, size.Height);

			// The result is disposed when this block ends, but the static field keeps the
			// reference for the Check* methods.
			using (_segmentationResult = _segmentor
				.SegmentFingerprints(_rawImage, expectedFingerCount, minFingerCount, maxFingerCount, 40,
					SegmentationOptions.ImageRotationAllow, 0, 400, 500, 255))
			{
				var segments = new List<FingerprintSegment>();
				for (int i = 0; i < _segmentationResult.Fingerprints.Length; i++)
				{
					var fingerprint = _segmentationResult.Fingerprints[i];
					var segment = new FingerprintSegment
					{
						Position = annotations.GetFingerPosition(fingerPosition, i),
						Quality = (NfiqQualityScore)fingerprint.RawImage.GetNFIQScore()
					};

					// The four corners are unioned as zero-size rectangles to get their bounding
					// box, which is then clipped to the image. Example: (10,20), (150,25),
					// (148,300) and (12,290) give a box at (10,20) sized 140×280.
					var points = fingerprint.RoundingBox;
					segment.Rectangle = new Rectangle(points[0], Size.Empty);
					segment.Rectangle = Rectangle.Union(segment.Rectangle, new Rectangle(points[1], Size.Empty));
					segment.Rectangle = Rectangle.Union(segment.Rectangle, new Rectangle(points[2], Size.Empty));
					segment.Rectangle = Rectangle.Union(segment.Rectangle, new Rectangle(points[3], Size.Empty));
					segment.Rectangle = Rectangle.Intersect(segment.Rectangle, new Rectangle(Point.Empty, size));

					// Boxes must be wider than 100 and taller than 200 pixels. Example: 140×280
					// passes, while a width of 100 throws, and the catch rewraps that as
					// ApplicationException with the same message.
					if (segment.Rectangle.Width <= 100)
					{
						throw new InvalidOperationException($"{segment?.Position}'s width is too small. Please try again.");
					}
					if (segment.Rectangle.Height <= 200)
					{
						throw new InvalidOperationException($"{segment?.Position}'s  height is too small. Please try again.");
					}

					segments.Add(segment);
				}
				return segments.ToArray();
			}
		}
		catch (Exception ex)
		{
			// This SDK message is matched by its exact text and turned into an empty result
			// instead of an error.
			if (ex.Message == "Found less fingers than expected.")
			{
				return [];
			}
			throw new ApplicationException(ex.Message, ex);
		}
	}

	/// <summary>
	/// Determine which hand the last segmentation found.
	/// </summary>
	/// <returns>The side or null.</returns>
	public static Side? CheckHandedness()
	{
		if (_segmentationResult == null)
		{
			return null;
		}

		// left hand: 2048 right hand: 1024
		if (_segmentationResult.SegmentationFeedback.Any(x => x == SegmentationInfoDefines.SegmentationInfoRightHand))
		{
			return Side.Right;
		}
		if (_segmentationResult.SegmentationFeedback.Any(x => x == SegmentationInfoDefines.SegmentationInfoLeftHand))
		{
			return Side.Left;
		}
		return null;
	}

	/// <summary>
	/// Check for camera capture angle.
	/// </summary>
	/// <returns>Angle</returns>
	public static int CheckAngle()
	{
		// Returns 0 when no segmentation has run yet.
		return _segmentationResult?.GlobalAngle ?? 0;
	}

	public static int CheckQuality()
	{
		// Reads the raw image from the last SegmentSlap call.
		return _rawImage!.GetImageQuality();
	}

	#region IDisposable Support

	private void ReleaseUnmanagedResources()
	{
		// Failures from Terminate are swallowed so that disposal and finalization always reach the
		// flag reset.
		try { _segmentor.Terminate(); }
		catch { }
		_initialized = false;
	}

	/// <summary>
	/// Release the resources.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		ReleaseUnmanagedResources();
	}

	~FenlazaSegmentation() => Dispose(false);

	#endregion IDisposable Support
}
