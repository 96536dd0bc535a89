/*
 * Classifies fingerprint and palm position values and maps between single-finger and plain capture
 * positions. The predicates sort positions by kind. GetImpressionType builds on IsPalm and IsFlat
 * to choose a live-scan impression type. GetSlapTarget and GetSlapTargetBothThumbs map a rolled
 * finger to the plain capture that contains it, and GetPieces goes the other way, splitting a
 * plain capture into single fingers. Several checks compare ranges of enum values, so they depend
 * on the declaration order of FingerPosition.
 */
using System;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Extension;

public static class FingerPositionExtensions
{
	/// <summary>
	/// Holds exactly the nine plain positions that GetPieces splits into more specific fingers,
	/// with the four-finger and both-thumbs captures first.
	/// </summary>
	private static readonly FingerPosition[] _slapTargets =
	[
		FingerPosition.PlainRightFour,
		FingerPosition.PlainLeftFour,
		FingerPosition.PlainBothThumbs,
		FingerPosition.PlainRightIndexMiddle,
		FingerPosition.PlainRightRingLittle,
		FingerPosition.PlainLeftIndexMiddle,
		FingerPosition.PlainLeftRingLittle,
		FingerPosition.PlainRightThumb,
		FingerPosition.PlainLeftThumb
	];

	/// <summary>
	/// Writes the underlying integer as at least two digits, so a value of 3 becomes "03" while 14
	/// stays "14".
	/// </summary>
	public static string ToEfts(this FingerPosition fingerPosition) => $"{(int)fingerPosition:D2}";

	public static bool IsFourFingerFlat(this FingerPosition fingerPosition) =>
		fingerPosition is FingerPosition.PlainRightFour or
		FingerPosition.PlainLeftFour;

	/// <summary>
	/// The range bounds compare underlying values, so any member declared between the bounds also
	/// counts as flat. BioConsent is listed separately because it lies outside both ranges.
	/// </summary>
	public static bool IsFlat(this FingerPosition fingerPosition) =>
		fingerPosition is (>= FingerPosition.PlainRightThumb 
			and <= FingerPosition.PlainBothThumbs)
		or FingerPosition.BioConsent
		or (>= FingerPosition.PlainRightIndexMiddle 
		   and <= FingerPosition.PlainLeftRingLittle);

	public static bool IsRolled(this FingerPosition fingerPosition) =>
		fingerPosition is >= FingerPosition.RightThumb 
			and <= FingerPosition.LeftLittle;

	public static bool IsPalm(this FingerPosition fingerPosition) =>
		fingerPosition is >= FingerPosition.UnknownPalm 
		and <= FingerPosition.LeftHypothenar;

	public static bool IsTwoFinger(this FingerPosition fingerPosition) =>
		fingerPosition is >= FingerPosition.PlainRightIndexMiddle 
		and <= FingerPosition.PlainLeftRingLittle;

	public static bool IsFlatThumb(this FingerPosition position) =>
		position is FingerPosition.PlainRightThumb
		or FingerPosition.PlainLeftThumb;

	public static bool IsRolledThumb(this FingerPosition position) =>
		position is FingerPosition.RightThumb
		or FingerPosition.LeftThumb;

	/// <summary>
	/// Both-thumb captures, BioConsent, palms and any unlisted value fall through to Both.
	/// </summary>
	public static Side GetSide(this FingerPosition fingerPosition) => fingerPosition switch
	{
			FingerPosition.RightThumb
			or FingerPosition.RightIndex
			or FingerPosition.RightMiddle
			or FingerPosition.RightRing
			or FingerPosition.RightLittle
			or FingerPosition.PlainRightThumb
			or FingerPosition.PlainRightFour
			or FingerPosition.PlainRightIndexMiddle
			or FingerPosition.PlainRightRingLittle
				=> Side.Right,
			FingerPosition.LeftThumb
			or FingerPosition.LeftIndex
			or FingerPosition.LeftMiddle
			or FingerPosition.LeftRing
			or FingerPosition.LeftLittle
			or FingerPosition.PlainLeftThumb
			or FingerPosition.PlainLeftFour
			or FingerPosition.PlainLeftIndexMiddle
			or FingerPosition.PlainLeftRingLittle
				=> Side.Left,
			_ => Side.Both
	};

	/// <summary>
	/// Palm is tested first. Anything that is neither palm nor flat, including unrecognised values,
	/// is reported as rolled.
	/// </summary>
	public static ImpressionType GetImpressionType(this FingerPosition position) =>
		position.IsPalm() ? ImpressionType.LiveScanPalm
		: position.IsFlat()
			? ImpressionType.LiveScanPlain
			: ImpressionType.LiveScanRolled;

	/// <summary>
	/// This differs from GetSlapTarget only for thumbs: either rolled thumb maps to the shared
	/// two-thumb capture. Any non-rolled input, such as a plain or palm position, throws, with the
	/// position name passed as the parameter name.
	/// </summary>
	public static FingerPosition GetSlapTargetBothThumbs(this FingerPosition fingerPosition) =>
		fingerPosition switch
		{
			FingerPosition.LeftIndex
			or FingerPosition.LeftMiddle
			or FingerPosition.LeftRing
			or FingerPosition.LeftLittle
				=> FingerPosition.PlainLeftFour,
			FingerPosition.RightIndex
			or FingerPosition.RightMiddle
			or FingerPosition.RightRing
			or FingerPosition.RightLittle
				=> FingerPosition.PlainRightFour,
			FingerPosition.RightThumb
			or FingerPosition.LeftThumb
				=> FingerPosition.PlainBothThumbs,
			_ => throw new ArgumentOutOfRangeException(fingerPosition.ToString(), "is out of range")
		};

	/// <summary>
	/// Maps each rolled thumb to its own single plain thumb capture. Like the both-thumbs variant,
	/// it throws for anything that is not a rolled finger.
	/// </summary>
	public static FingerPosition GetSlapTarget(this FingerPosition fingerPosition) =>
		fingerPosition switch
		{
			FingerPosition.LeftIndex
			or FingerPosition.LeftMiddle
			or FingerPosition.LeftRing
			or FingerPosition.LeftLittle
				=> FingerPosition.PlainLeftFour,
			FingerPosition.RightIndex
			or FingerPosition.RightMiddle
			or FingerPosition.RightRing
			or FingerPosition.RightLittle
				=> FingerPosition.PlainRightFour,
			FingerPosition.LeftThumb => FingerPosition.PlainLeftThumb,
			FingerPosition.RightThumb => FingerPosition.PlainRightThumb,
			_ => throw new ArgumentOutOfRangeException(fingerPosition.ToString(), "is out of range")
		};

	/// <summary>
	/// Both thumbs come back left first, then right. Any position that is not a plain capture, such
	/// as a rolled finger or a palm, returns a one-element array holding itself.
	/// </summary>
	public static FingerPosition[] GetPieces(this FingerPosition fingerPosition) =>
		 fingerPosition switch
		 {
			 FingerPosition.PlainRightFour
				 =>
			 [
				 FingerPosition.RightIndex,
				 FingerPosition.RightMiddle,
				 FingerPosition.RightRing,
				 FingerPosition.RightLittle
			 ],
			 FingerPosition.PlainLeftFour
				 =>
			 [
				 FingerPosition.LeftIndex,
				 FingerPosition.LeftMiddle,
				 FingerPosition.LeftRing,
				 FingerPosition.LeftLittle
			 ],
			 FingerPosition.PlainBothThumbs
					=> [FingerPosition.LeftThumb, FingerPosition.RightThumb],
			 FingerPosition.PlainRightIndexMiddle
				 =>
			 [
				 FingerPosition.RightIndex,
				 FingerPosition.RightMiddle
			 ],
			 FingerPosition.PlainRightRingLittle
				 =>
			 [
				 FingerPosition.RightRing,
				 FingerPosition.RightLittle,
			 ],
			 FingerPosition.PlainLeftIndexMiddle
				 =>
			 [
				 FingerPosition.LeftIndex,
				 FingerPosition.LeftMiddle
			 ],
			 FingerPosition.PlainLeftRingLittle
				 =>
			 [
				 FingerPosition.LeftRing,
				 FingerPosition.LeftLittle,
			 ],
			 FingerPosition.PlainRightThumb
				 => [FingerPosition.RightThumb],
			 FingerPosition.PlainLeftThumb
				 => [FingerPosition.LeftThumb],
			 _ => [fingerPosition]
		 };

	/// <summary>
	/// Each call returns the same shared array instance rather than a new one.
	/// </summary>
	public static FingerPosition[] SlapTargets => _slapTargets;
}
