namespace CyvaTro.Efts.Standard
{
	/// <summary>
	/// Universal Constants.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Key Value: Used for File Separate.
		/// </summary>
		public const byte FS = 28;

		/// <summary>
		/// Key Value: Used for Group Separate.
		/// </summary>
		public const byte GS = 29;

		/// <summary>
		/// Key Value: Used for Record Separate.
		/// </summary>
		public const byte RS = 30;

		/// <summary>
		/// Key Value: Used for Unit Separate.
		/// </summary>
		public const byte US = 31;

		/// <summary>
		/// The ASCII code for ':'.
		/// </summary>
		public const byte Colon = 58;

		/// <summary>
		/// The ASCII code for '.'.
		/// </summary>
		public const byte Period = 46;
	}
}
