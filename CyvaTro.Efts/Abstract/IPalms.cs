using System;
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Enums;

namespace CyvaTro.Efts.Abstract
{
	/// <summary>
	/// Type 15 or Type 20 Record.
	/// </summary>
	public interface IPalms
	{
		/// <summary>
		/// Settable, so one implementation can be either Type 15 or Type 20 as the summary states.
		/// </summary>
		RecordType RecordType { get; set; }

		/// <summary>
		/// The number of palms collected.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// The capture device associated with the number of palms collected.
		/// </summary>
		CaptureProfile CaptureProfile { get; }

		/// <summary>
		/// Indicates whether the capture action exists.
		/// </summary>
		bool Exists(FingerPosition position);

		/// <summary>
		/// Record values have changed.
		/// </summary>
		event EventHandler<FingerPositionEventArgs>? Changed;

		/// <summary>
		/// Removes the finger position.
		/// </summary>
		void Delete(FingerPosition position);

		/// <summary>
		/// Removes all palms.
		/// </summary>
		void DeleteAll();
	}
}
