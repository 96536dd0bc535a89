/*
 * Signature data forms with the implicit values 0 to 2, so reordering the members renumbers them.
 */
namespace CyvaTro.Efts.Enums
{
	public enum SignatureCompression
	{
		Uncompressed,
		FaxCompressed,
		VectorData
	}
}
