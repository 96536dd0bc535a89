/*
 * Cleans an EftsFile through one method; it returns nothing, so its effect reaches callers only
 * through that file or other state.
 */
namespace CyvaTro.Efts.Abstract
{
	public interface ILocalEftsFileCleaner
	{
		void Clean(EftsFile eftsFile);
	}
}
