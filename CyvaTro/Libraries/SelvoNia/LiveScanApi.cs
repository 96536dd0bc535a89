using System;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Selects how the capture frame rate is limited. Members have no explicit values, so None is
    /// 0, Auto 1 and Manual 2 in declaration order. Inserting or reordering members renumbers every
    /// member after that point. None is also default(BandwidthControlMode), so an unset field or
    /// setting means no bandwidth control, not Auto.
    /// </summary>
    public enum BandwidthControlMode {

        /// <summary>
        /// No bandwidth control applied.  Used with auto trigger frame rate is limited to 4.
        /// </summary>
        None,

		/// <summary>
		/// Automatically control bandwidth based on device state.  If device is awake frame rate will be higher, when auto trigger or sleep gets enabled then the frame rate will be limited.
		/// </summary>
		Auto,

		/// <summary>
		/// Control bandwidth manually through SetCaptureFrameRateLimit method.
		/// </summary>
		Manual,
    }

	/// <summary>
	/// Enumeration of the buttons on the device.
	/// </summary>
	public enum ButtonType
	{
		/// <summary>
		/// Left Button
		/// </summary>
		Left,

		/// <summary>
		/// Right Button
		/// </summary>
		Right
	}

	/// <summary>
	/// Enum used to indicate the reason for invalidating the stored calibration data.
	/// </summary>
	public enum CalibrationDataReason
	{
		/// <summary>
		/// Device has been calibrated, data stored so not necessary to calibrate next time
		/// </summary>
		DeviceCalibrated,

		/// <summary>
		/// Detected a need to update calibration data
		/// </summary>
		HaveNewerData,

		/// <summary>
		/// Calibration data is invalid or can not be read
		/// </summary>
		DataInvalid,

		/// <summary>
		/// Calibration data is invalid, because device has been calibrated with a new ISO slaps 1000 image size.
		/// </summary>
		CustomSizeAdded,

		/// <summary>
		/// Calibration data is invalid, because device has removed the ability to image with ISO slaps 1000 image size.  Device will need to be recalibrated.
		/// </summary>
		CustomSizeRemoved
	};

	/// <summary>
	/// Options to indicate the present state of specified data.
	/// </summary>
	public enum DataPresent
	{
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown,

		/// <summary>
		/// Yes
		/// </summary>
		Yes,

		/// <summary>
		/// No
		/// </summary>
		No
	}
	
	/// <summary>
	/// Enum containing the values that represent the hour of the day in 24 hour format.
	/// </summary>
	public enum DeviceHour
	{
		///<summary>
		///hour of 0 hours where hours of use are measured in hours.
		///</summary>
		Hour0,
		///<summary>
		///hour of 1
		///</summary>
		Hour1,
		///<summary>
		///hour of 2
		///</summary>
		Hour2,
		///<summary>
		///hour of 3
		///</summary>
		Hour3,
		///<summary>
		///hour of 4
		///</summary>
		Hour4,
		///<summary>
		///hour of 5
		///</summary>
		Hour5,
		///<summary>
		///hour of 6
		///</summary>
		Hour6,
		///<summary>
		///hour of 7
		///</summary>
		Hour7,
		///<summary>
		///hour of 8
		///</summary>
		Hour8,
		///<summary>
		///hour of 9
		///</summary>
		Hour9,
		///<summary>
		///hour of 10
		///</summary>
		Hour10,
		///<summary>
		///hour of 11
		///</summary>
		Hour11,
		///<summary>
		///hour of 12
		///</summary>
		Hour12,
		///<summary>
		///hour of 13
		///</summary>
		Hour13,
		///<summary>
		///hour of 14
		///</summary>
		Hour14,
		///<summary>
		///hour of 15
		///</summary>
		Hour15,
		///<summary>
		///hour of 16
		///</summary>
		Hour16,
		///<summary>
		///hour of 17
		///</summary>
		Hour17,
		///<summary>
		///hour of 18
		///</summary>
		Hour18,
		///<summary>
		///hour of 19
		///</summary>
		Hour19,
		///<summary>
		///hour of 20
		///</summary>
		Hour20,
		///<summary>
		///hour of 21
		///</summary>
		Hour21,
		///<summary>
		///hour of 22
		///</summary>
		Hour22,
		///<summary>
		///hour of 23
		///</summary>
		Hour23
	}

	/// <summary>
	/// Indicates the state of the connection to the device.
	/// </summary>
	public enum DeviceStatus
	{
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown,

		/// <summary>
		/// Calibrating
		/// </summary>
		Calibrating,

		/// <summary>
		/// Capturing
		/// </summary>
		Capturing,

		/// <summary>
		/// Closed
		/// </summary>
		Closed,

		/// <summary>
		/// Closing
		/// </summary>
		Closing,

		/// <summary>
		/// Disconnected
		/// </summary>
		Disconnected,

		/// <summary>
		/// Error
		/// </summary>
		Error,

		/// <summary>
		/// Initializing
		/// </summary>
		Initializing,

		/// <summary>
		/// Open - Full
		/// </summary>
		OpenFull,

		/// <summary>
		/// Open - Partial
		/// </summary>
		OpenPartial,

		/// <summary>
		/// Preparing Capture
		/// </summary>
		PreparingCapture,

		/// <summary>
		/// Testing
		/// </summary>
		Testing
	}
	
	/// <summary>
	/// Enum used to indentify the current version of the DeviceStatus structure
	/// </summary>
	public enum DeviceStatusVersion
	{
		/// <summary>
		/// Version 1
		/// </summary>
		Version1
	};
	
	/// <summary>
	/// Define API version here for certain new functionality.
	/// </summary>
    public enum ExceptionVersion
    {
        /// <summary>
        /// Exception version 1.
        /// </summary>
        Version1 = 1,
        /// <summary>
        /// Exception version 2.
        /// </summary>
        Version2 = 2,
        /// <summary>
        /// Exception version 3.
        /// </summary>
        Version3 = 3,
        /// <summary>
        /// Exception version any.
        /// </summary>
        VersionAny = 4096
    }

	/// <summary>
	/// Enumeration of typical prints to capture.
	/// </summary>
	public enum ExtendedPrintType
	{
		/// <summary>
		/// Roll of all ten fingerprints.
		/// </summary>
		FbiRoll,

		/// <summary>
		/// Single or double high level flat impression of either hand's thumbs or fingerprints.
		/// </summary>
		Fbi1Slap,

		/// <summary>
		/// Four high level flat impressions of a single hand.
		/// </summary>
		Fbi4Slap,

		/// <summary>
		/// Article 14 two slap of the four fingerprints of either hand, and two thumb images.
		/// </summary>
		Type14TwoSlap,

		/// <summary>
		/// Article 14 four slap of four fingerprints and two thumbs.
		/// </summary>
		Type14FourSlap
	}

	/// <summary>
	/// Indicates the finger position of a fingerprint impression.
	/// </summary>
	public enum FingerType
	{
		/// <summary>
		/// Right Thumb
		/// </summary>
		RightThumb = 1,

		/// <summary>
		/// Right Index
		/// </summary>
		RightIndex = 2,

		/// <summary>
		/// Right Middle
		/// </summary>
		RightMiddle = 3,

		/// <summary>
		/// Right Ring
		/// </summary>
		RightRing = 4,

		/// <summary>
		/// Right Little
		/// </summary>
		RightLittle = 5,

		/// <summary>
		/// Left Thumb
		/// </summary>
		LeftThumb = 6,

		/// <summary>
		/// Left Index
		/// </summary>
		LeftIndex = 7,

		/// <summary>
		/// Left Middle
		/// </summary>
		LeftMiddle = 8,

		/// <summary>
		/// Left Ring
		/// </summary>
		LeftRing = 9,

		/// <summary>
		/// Left Little.
		/// </summary>
		LeftLittle = 10,

		/// <summary>
		/// Unknown
		/// </summary>
		Unknown = 255
	}

	/// <summary>
	/// The edges of the capture frame.
	/// </summary>
	public enum FrameEdge
	{
		/// <summary>
		/// Left Edge
		/// </summary>
		Left,

		/// <summary>
		/// Right Edge
		/// </summary>
		Right,

		/// <summary>
		/// Top Edge
		/// </summary>
		Top,

		/// <summary>
		/// Bottom Edge
		/// </summary>
		Bottom
	}

	/// <summary>
	/// Which of the frame rate test should we performance
	/// </summary>
	public enum FrameRateTestType
	{
		/// <summary>
		/// Run the raw frame rate test
		/// </summary>
		Raw,

		/// <summary>
		/// Run the processed frame rate test
		/// </summary>
		Processed
	}

	/// <summary>
	/// Indicates which hand is being scanned.
	/// </summary>
	public enum HandType
	{
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown,

		/// <summary>
		/// Left Hand
		/// </summary>
		Left,

		/// <summary>
		/// Right Hand
		/// </summary>
		Right
	}

	/// <summary>
	/// Determine hid pedal state.
	/// </summary>
	public enum HidTriggerState
	{
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown,

		/// <summary>
		/// Pressed
		/// </summary>
		Pressed,

		/// <summary>
		/// Released
		/// </summary>
		Released
	}

	/// <summary>
	/// Lower numbers mean better quality. Highest is 1 and Lowest is 5, so "at least High" is value
	/// &lt;= High. NotCalculated is 0 and sorts below Highest, so exclude it before any such
	/// comparison; otherwise an image with no quality value passes as better than the best. It is
	/// also default(ImageQuality), so an unset field reads as not calculated. Unknown refers to
	/// NotCalculated before its declaration, which C# allows inside an enum. Both are 0, so
	/// ToString and Enum.GetName on 0 may return either name, and a switch cannot list both as
	/// separate cases.
	/// </summary>
	public enum ImageQuality
	{
		/// <summary>
		/// Unknown, image quality was not calculated.
		/// </summary>  
		[Obsolete("Use ImageQuality.NotCalculated")]
		Unknown = NotCalculated,

		/// <summary>
		/// Not calculated, no image quality values were set.
		/// </summary>
		NotCalculated = 0,

		/// <summary>
		/// Highest
		/// </summary>
		Highest = 1,

		/// <summary>
		/// High
		/// </summary>
		High = 2,

		/// <summary>
		/// Medium
		/// </summary>
		Medium = 3,

		/// <summary>
		/// Low
		/// </summary>
		Low = 4,

		/// <summary>
		/// Lowest
		/// </summary>
		Lowest = 5		
	}

	/// <summary>
	/// Enum containing the list of valid LEDs supported by the API
	/// </summary>
	public enum Led
	{
		/// <summary>
		/// Led 0
		/// </summary>
		SingleRed,
		/// <summary>
		///	Led 1
		/// </summary>
		SingleGreen
	}

	/// <summary>
	/// Enum containing the valid states that the LED can be set to.
	/// </summary>
	public enum LedState
	{
		/// <summary>
		/// The LED should be turned off.
		/// </summary>
		Off,

		/// <summary>
		/// The LED should be turned on.
		/// </summary>
		On,

		/// <summary>
		/// The LED should blink slower
		/// </summary>
		BlinkSlow,

		/// <summary>
		/// The LED should blink fast.
		/// </summary>
		BlinkFast
	}

	/// <summary>
	/// Values defining the device types.
	/// </summary>
	public enum LiveScanType
	{
		/// <summary>
		/// Device type not found
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// 14 Roll prints.
		/// </summary>
		Fbi14Print,

		/// <summary>
		/// ISO device
		/// </summary>
		IdFlats,
		
		/// <summary>
		/// Mini
		/// </summary>
        Mini,

        /// <summary>
        /// XS
        /// </summary>
        XS,

		/// <summary>
		/// Rugged Device
		/// </summary>
		Rugged		
	}

	/// <summary>
	/// Indicates the hand count and orientation for the segmentation type specified.
	/// </summary>
	public enum PrintType
	{
		/// <summary>
		/// Ten rolls
		/// </summary>
		FbiRoll,
        
		/// <summary>
		/// One three finger slap.
		/// </summary>
		Fbi1Slap,
        
		/// <summary>
		/// Four Finger slap.
		/// </summary>
		Fbi4Slap,
        
		/// <summary>
		/// Two Finger slaps, one each for fbi1 left and fbi right.
		/// </summary>
		Type14Slap,
		
		/// <summary>
		/// Two Finger slaps, one each for fbi1 left and fbi right.
		/// </summary>
		[Obsolete("Use PrintType.Type14Slap instead.")]
		IdFlats2Slap = 3,

		/// <summary>
		/// Four Fingers and two slaps.
		/// </summary>
		[Obsolete("Use PrintType.Type14Slap instead.")]
		IdFlats4Slap = 4
	}

	/// <summary>
	/// Result codes.
	/// </summary>
	internal enum ResultCode
	{
		/// <summary>
		/// Ok
		/// </summary>
		Success,

		/// <summary>
		/// Calibration Error
		/// </summary>
		CalibrationError,

		/// <summary>
		/// Device Error
		/// </summary>
		DeviceError,

		/// <summary>
		/// Device Needs Reset
		/// </summary>
		DeviceNeedsReset,

		/// <summary>
		/// Device Not Connected
		/// </summary>
		DeviceNotConnected,

		/// <summary>
		/// Device Not Open
		/// </summary>
		DeviceNotOpen,

		/// <summary>
		/// Invalid Data
		/// </summary>
		InvalidData,

		/// <summary>
		/// Invalid Handle
		/// </summary>
		InvalidHandle,

		/// <summary>
		/// Invalid LED color specified
		/// </summary>
		InvalidLedState,

		/// <summary>
		/// Invalid LED type
		/// </summary>
		InvalidLedType,

		/// <summary>
		/// Invalid Operation
		/// </summary>
		InvalidOperation,

		/// <summary>
		/// Invalid Parameter
		/// </summary>
		InvalidParameter,

		/// <summary>
		/// Library Not Found.
		/// </summary>
		LibraryNotFound,

		/// <summary>
		/// Not Initialized
		/// </summary>
		NotInitialized,

		/// <summary>
		/// Not licensed
		/// </summary>
		NotLicensed,

		/// <summary>
		/// Null Parameter
		/// </summary>
		NullParameter,

        /// <summary>
        /// Return value if API function requires device warm up.
        /// </summary>
        NeedWarmup,

		/// <summary>
		/// Out Of Memory
		/// </summary>
		OutOfMemory,

		/// <summary>
		/// Library error
		/// </summary>
		LibraryError = 255,

		/// <summary>
		/// API does not contain the function implementation
		/// </summary>
		NotImplemented = 4096,

		/// <summary>
		/// Sse2 instruction set is not supported on the x86 platform.
		/// </summary>
		Sse2NotSupported = 18,

		/// <summary>
		/// Device is in use and can not be opened.
		/// </summary>
		DeviceInUse,

		/// <summary>
		/// The device must be used with a 3.0 USB port.
		/// </summary>
		UsbDeviceNotHighSpeed,

		/// <summary>
		/// Arm7 and Arm7i(EABI5) platforms are supported as well as win32.  Arm7 (EABI4) is not supported.
		/// </summary>
		PlatformNotSupported,
	}

	/// <summary>
	/// Indicates the roll direction of the current print
	/// </summary>
	public enum RollDirection
	{
		/// <summary>
		/// No direction has been determined
		/// </summary>
		None,

		/// <summary>
		/// Right Direction
		/// </summary>
		Right,

		/// <summary>
		/// Left Direction
		/// </summary>
		Left
	}

	/// <summary>
	/// Enum used to indentify the roll restart event
	/// </summary>
	public enum RollRestartType
	{
		/// <summary>
		/// Bad splice was detected
		/// </summary>
		BadSplice,

		/// <summary>
		/// Position error was detected
		/// </summary>
		Position,

		/// <summary>
		/// Image is empty.  May indicate an issue with sensor, pressure, or incorrectly detected target.
		/// </summary>
		ImageEmpty,

		/// <summary>
		/// Detected that fingerprint has jumped
		/// </summary>
		Jumped,

		/// <summary>
		/// Detected that the direction has changed
		/// </summary>
		BackwardsMovement,

		/// <summary>
		/// Detected that the fingerprint is moving too quickly
		/// </summary>
		TooFast,

		/// <summary>
		/// Uneven pressure was detected.  Either the top or bottom half is darker while the other half is light.
		/// </summary>
		UnevenPressure,

		/// <summary>
		/// Pressure decreased.  May occur if the transition between the fingers is detected incorrectly
		/// </summary>
		[Obsolete("Use RollRestartType.UnevenPressure instead.")]
		DecreasePressureAtBase = UnevenPressure,

		/// <summary>
		/// Pressure decreased near the top of the platen.
		/// </summary>
		[Obsolete("Use RollRestartType.UnevenPressure instead.")]
		DecreasePressureAtTop = UnevenPressure,

		/// <summary>
		/// Pressure increased.  May occur if the transition between two figners is detected improperly or excessive rolling force was used.
		/// </summary>
		[Obsolete("Use RollRestartType.UnevenPressure instead.")]
		IncreasePressureAtBase = UnevenPressure,
		
		/// <summary>
		/// The target was detected close to the top of the platen.  Excessive pressure or roll misalignment may have occurred.
		/// </summary>
		[Obsolete("Use RollRestartType.UnevenPressure instead.")]
		IncreasePressureAtTop = UnevenPressure,

		/// <summary>
		/// A finger movement as been detected other than the expected action.
		/// </summary>
		SmearOrTwist
	}

	/// <summary>
	/// Enum of image schemes.  A scheme describes how to light up a set of LEDs based on the current image index, 
	/// for example which LEDs to light up for a slap 1000 image vs a slap 500 image.
	/// </summary>
	public enum ScanMode
	{
		/// <summary>
		/// An image is being scanned for a slap
		/// </summary>
		Slap,

		/// <summary>
		/// An image is being scanned for a roll.
		/// </summary>
		Roll
	}

	/// <summary>
	/// Lists the valid schema states 
	/// </summary>
	public enum SchemaState
	{
		/// <summary>
		/// Other
		/// </summary>
		Other,

		/// <summary>
		/// Ready for Capture
		/// </summary>
		Ready,

		/// <summary>
		/// Captured
		/// </summary>
		Captured,

		/// <summary>
		/// Accepted
		/// </summary>
		Accepted,

		/// <summary>
		/// Rejected
		/// </summary>
		Rejected,

		/// <summary>
		/// Initializing
		/// </summary>
		Initializing,

		/// <summary>
		/// Error
		/// </summary>
		Error,

		/// <summary>
		/// Capturing
		/// </summary>
		Capturing
	}

	/// <summary>
	/// Enumeration of the deisred method of image segmentation.
	/// </summary>
	public enum SegmentationType
	{
		/// <summary>
		/// No Segmentation is performed.
		/// </summary>
		None,

		/// <summary>
		/// Four Slap (500ppi 4 finger slap) segmentation is performed.
		/// </summary>
		FourSlap,

		/// <summary>
		/// Two Slap (for EFT 1000ppi) segmentation is performed.
		/// </summary>
		TwoFingerSlap,

		/// <summary>
		/// Single Slap (A single slap at 500ppi representing traditional Flat Prints) segmentation is performed
		/// </summary>
		SingleFingerSlap,
	}

	/// <summary>
	/// Enum containing the desired quality of the slap processing to return.
	/// </summary>
	public enum SlapSpeed
	{
		/// <summary>
		/// Highest Quality, slowest processing time (6.8秒).
		/// </summary>
		HighQuality,

		/// <summary>
		/// Downsample image by 2, moderate quality, twice as fast (3.4秒).
		/// </summary>
		Downsample0,

		/// <summary>
		/// Downsample image by 4, second slowest (2.3秒).
		/// </summary>
		Downsample2,

		/// <summary>
		/// Downsample image by 8, fastest processing time (1.7秒).
		/// </summary>
		Downsample3,
	}

	/// <summary>
	/// Used in SetSystemUsageMode
	/// </summary>
	public enum Usage
	{
		/// <summary>
		/// Total number of failed image captures based on CaptureAdvanced return value or image quality &lt; 51.
		/// </summary>
		Canceled,

		/// <summary>
		/// Total number of failed image captures based on CaptureAdvanced return value or image quality &lt; 51.
		/// </summary>
		Failed,

		/// <summary>
		/// Total number of hours all the device lights have been on.
		/// </summary>
		LightOnTotal,

		/// <summary>
		/// Total inactive time used to determine low light cycling.
		/// </summary>
		LightTurnedOff,

		/// <summary>
		/// Total number of times the low light cycling timer ends with no image detected.
		/// </summary>
		LightTurnedOn,

		/// <summary>
		/// Total number of times rolled fingers are rescanned
		/// </summary>
		RescannedRolls,

		/// <summary>
		/// Total number of times flats or four fingerprints are rescanned
		/// </summary>
		RescannedSlaps,

		/// <summary>
		/// Total number of successful fingerprint rolls.
		/// </summary>
		ScannedRolls,

		/// <summary>
		/// Total number of successful flat or four finger prints.
		/// </summary>
		ScannedSlaps,

		/// <summary>
		/// Total number of successful flat or four finger prints or fingerprint rolls.
		/// </summary>
		TriggerOverrides = 10,

		/// <summary>
		/// Total number of restarts to roll prints resulting from human error or device error.
		/// </summary>
		TriggerRestarts
	}

	/// <summary>
	/// These are bit flags: categories combine with | and are tested with HasFlag or &amp;. Each
	/// new category needs the next unused power of two (4, then 8). A value that is not a power of
	/// two would overlap existing bits and make tests match the wrong categories.
	/// </summary>
	[Flags]
	internal enum UsageCategory
	{
		/// <summary>
		/// Bit 0 (value 1).
		/// </summary>
		Light = 1,
		/// <summary>
		/// Bit 1 (value 2). It is kept apart from Light so that Light | Operations is 3 with no
		/// shared bits.
		/// </summary>
		Operations = 2,
		/// <summary>
		/// Equals Light | Operations (1 | 2 = 3). It is written as a literal, not derived, so
		/// adding a category such as 4 leaves All at 3 until it is raised to 7. HasFlag(All) is
		/// true only when every bit in All is set, so a value of Light alone does not match it.
		/// </summary>
		All = 3
	}

	/// <summary>
	/// Indicates the warmed up status of the device
	/// </summary>
	public enum WarmedUpState
	{
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown,

		/// <summary>
		/// Device is not finished warming up
		/// </summary>
		WarmingUp,

		/// <summary>
		/// Device has finished warming up
		/// </summary>
		WarmedUp
	}
}
