using System;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;

namespace CyvaTro.Efts.Abstract
{
	/// <summary>
	/// Type 4 Record or Type 14 Record.
	/// </summary>
	public interface IFingerprints
	{
		/// <summary>
		/// Settable, so one implementation can switch between Type 4 and Type 14 as the summary
		/// describes.
		/// </summary>
		RecordType RecordType { get; set; }

		int Count { get; }

		bool Exists(FingerPosition position);

		/// <summary>
		/// Record values have changed.
		/// </summary>
		event EventHandler<FingerPositionEventArgs>? Changed;

		void Delete(FingerPosition position);

		void DeleteAll();

		/// <summary>
		/// Takes no arguments, so any agency value must come from the record's own state.
		/// </summary>
		void UpdateAgency();

		/// <summary>
		/// Gets NFIQ and fingerprint location.
		/// </summary>
		/// <param name="position">Fingerprint position. Prints when null.</param>
		FingerprintSegment[] GetFingerprintSegments(FingerPosition? position);

		/// <summary>
		/// Quality only; SetFingerprintSegments below adds the location data for the same position.
		/// </summary>
		void SetFingerprintQuality(FingerPosition position, FingerprintSegment[] segments);

		/// <summary>
		/// Adds NFIQ and fingerprint location.
		/// </summary>
		void SetFingerprintSegments(FingerPosition position, FingerprintSegment[] segments);
	}
}
