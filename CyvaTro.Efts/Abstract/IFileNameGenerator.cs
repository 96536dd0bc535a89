namespace CyvaTro.Efts.Abstract
{
	/// <summary>
	/// Generates the new EFTS file name based on the Deidentification settings.
	/// </summary>
	public interface IFileNameGenerator
	{
		/// <summary>
		/// Returns nothing, so the generated name reaches the caller only through side effects. It
		/// does not come back as a value.
		/// </summary>
		void GenerateFileName(EftsFile eftsFile, string fileExtension, string fileDirectory);
	}
}
