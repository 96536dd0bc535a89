using System;
using System.Collections.Generic;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Model;

namespace CyvaTro.Efts.Abstract
{
	/// <summary>
	/// Add or remove Image Amplified Fingerprint Codes and Capture Equipment Action types.
	/// Used to derive which fingerprints are able to be captured for a finger.
	/// </summary>
	public interface IAnnotations : IEnumerable<Annotation>
	{
		/// <summary>
		/// Gets or sets the Amplified Fingerprint value.
		/// </summary>
		string? this[FingerPosition? fingerPosition] { get; set; }

		/// <summary>
		/// The number of amplifications for the subject.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Indicates whether the specified object exists in the amplified fingerprint codes.
		/// </summary>
		bool Exists(FingerPosition fingerPosition);

		/// <summary>
		/// Gets the number of expected prints.
		/// </summary>
		int GetExpectedDigits(FingerPosition fingerPosition);

		/// <summary>
		/// Converts a hand and finger (index) into a finger position.
		/// </summary>
		FingerPosition GetFingerPosition(FingerPosition handPosition, int fingerIndex);

		/// <summary>
		/// Gets the amplified fingerprint codes from the user settings.
		/// </summary>
		Dictionary<string, string> GetAmpValues();

		/// <summary>
		/// Looks up the annotation type from a code string such as those in AnnotationValues. The
		/// nullable result means a code can map to no type.
		/// </summary>
		AnnotationType? GetAmpAnnotationType(string ampValue);

		/// <summary>
		/// Looks up the annotation type from the code held for a finger position. Callers must
		/// handle null as well.
		/// </summary>
		AnnotationType? GetAmpAnnotationType(FingerPosition fingerPosition);

		/// <summary>
		/// Keyed by the code string, not by finger position.
		/// </summary>
		string GetAmpColor(string ampValue);
	}
}
