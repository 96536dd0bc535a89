namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// Identifies the settings for each fingerprint capture action.
	/// </summary>
	public enum FingerPosition
	{
		/// <summary>
		/// Used to advance to the next bit of data for a Demographic Type2 record.
		/// ANSI/NIST-ITL 1-2007 Unknown Finger Position
		/// </summary>
		Unknown = 0, // 20210517 This was 15. Now it is used to advance to next Type2.Position. Type2.Position = 2, or 3, before null padded. 

		/// <summary>
		/// Type 4 and Type 14 Right Thumb
		/// </summary>
		RightThumb = 1,

		/// <summary>
		/// Type 4 and Type 14 Right Index
		/// </summary>
		RightIndex = 2,

		/// <summary>
		/// Type 4 and Type 14 Right Middle
		/// </summary>
		RightMiddle = 3,

		/// <summary>
		/// Type 4 and Type 14 Right Ring
		/// </summary>
		RightRing = 4,

		/// <summary>
		/// Type 4 and Type 14 Right Little
		/// </summary>
		RightLittle = 5,

		/// <summary>
		/// Type 4 and Type 14 Left Thumb
		/// </summary>
		LeftThumb = 6,

		/// <summary>
		/// Type 4 and Type 14 Left Index
		/// </summary>
		LeftIndex = 7,

		/// <summary>
		/// Type 4 and Type 14 Left Middle
		/// </summary>
		LeftMiddle = 8,

		/// <summary>
		/// Type 4 and Type 14 Left Ring
		/// </summary>
		LeftRing = 9,

		/// <summary>
		/// Type 4 and Type 14 Left Little
		/// </summary>
		LeftLittle = 10,

		/// <summary>
		/// Type 14 Plain Right Thumb
		/// </summary>
		PlainRightThumb = 11,

		/// <summary>
		/// Type 14 Plain Left Thumb
		/// </summary>
		PlainLeftThumb = 12,

		/// <summary>
		/// Type 14 Plain Right Four
		/// </summary>
		PlainRightFour = 13,

		/// <summary>
		/// Type 14 Plain Left Four
		/// </summary>
		PlainLeftFour = 14,

		/// <summary>
		/// Type 14 Plain Both Thumbs
		/// </summary>
		PlainBothThumbs = 15,

		/// <summary>
		/// Unknown/invalid.
		/// </summary>
		UnknownPalm = 20,

		/// <summary>
		/// Palm codes run from 21 to 36 with no gaps. Values 16 to 19 have no name, so casting them
		/// yields an unnamed FingerPosition.
		/// </summary>
		RightFullPalm = 21,

		/// <summary>
		/// Each full palm is paired with the writer's palm of the same hand, right then left.
		/// </summary>
		RightWritersPalm = 22,

		LeftFullPalm = 23,

		LeftWritersPalm = 24,

		/// <summary>
		/// Lower and upper palm codes alternate per hand, right pair first.
		/// </summary>
		RightLowerPalm = 25,

		RightUpperPalm = 26,

		LeftLowerPalm = 27,

		LeftUpperPalm = 28,

		/// <summary>
		/// Other palm codes come as 29 for right and 30 for left.
		/// </summary>
		RightOtherPalm = 29,

		LeftOtherPalm = 30,

		/// <summary>
		/// Codes 31 to 36 cover interdigital, thenar and hypothenar, three per hand, right hand
		/// first.
		/// </summary>
		RightInterdigital = 31,

		RightThenar = 32,

		RightHypothenar = 33,

		LeftInterdigital = 34,

		LeftThenar = 35,

		/// <summary>
		/// The last palm code; nothing is named from 37 to 89.
		/// </summary>
		LeftHypothenar = 36,

		/// <summary>
		/// BIO Consent: 90
		/// </summary>
		BioConsent = 90, // 12-30-2019 Added However no designs available.

		/// <summary>
		/// Type 14 Plain Right Upper "4" Fingers
		/// </summary>
		PlainRightIndexMiddle = 100,

		/// <summary>
		/// Type 14 Plain Right Lower "4" Fingers
		/// </summary>
		PlainRightRingLittle = 101,

		/// <summary>
		/// Type 14 Plain Left Upper "4" Fingers
		/// </summary>
		PlainLeftIndexMiddle = 102,

		/// <summary>
		/// Type 14 Plain Left Lower "4" Fingers
		/// </summary>
		PlainLeftRingLittle = 103,

		/// <summary>
		/// Equivalent to 
		/// new FingerPosition[] { RightThumb, RightIndex, RightMiddle, RightRing, RightLittle, LeftThumb, LeftIndex, LeftMiddle, LeftRing, LeftLittle }.
		/// </summary>
		AllFingers = int.MaxValue
	}
}
