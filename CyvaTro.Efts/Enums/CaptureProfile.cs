using System.ComponentModel.DataAnnotations;
using CyvaTro.Efts.Properties;

namespace CyvaTro.Efts.Enums
{
	/// <summary>
	/// The type of prints or palms collected, Used in Fingerprints or Palms.
	/// </summary>
	public enum CaptureProfile
	{
		/// <summary>
		/// None
		/// </summary>
		None,
		/// <summary>
		/// Type04
		/// </summary>
		[Display(ResourceType = typeof(Resources), Name = "Type04")]
		Type04,
		/// <summary>
		/// Type07
		/// </summary>
		[Display(ResourceType = typeof(Resources), Name = "Type07")]
		Type07,
		/// <summary>
		/// Type14
		/// </summary>
		[Display(ResourceType = typeof(Resources), Name = "Type14")]
		Type14,
		/// <summary>
		/// Type14Slaps
		/// </summary>
		[Display(ResourceType = typeof(Resources), Name = "Type14Slaps")]
		Type14Slaps,
		/// <summary>
		/// Type14Slaps with Both Thumbs.
		/// </summary>
		[Display(ResourceType = typeof(Resources), Name = "Type14SlapsBothThumbs")]
		Type14SlapsBothThumbs,
		/// <summary>
		/// Type15Palms
		/// </summary>
		[Display(ResourceType = typeof(Resources), Name = "Type15Palms")]
		Type15Palms
	}
}
