namespace CyvaTro.Efts.Abstract
{
	/// <summary>
	/// Acts on the EftsFile passed in and returns nothing, so the change is in place.
	/// </summary>
	public interface IEftsFileCleaner
	{
		/// <summary>
		/// Clean all non-public records in the transaction.
		/// </summary>
		void RemoveUnusedFields(EftsFile eftsFile);
	}
}
