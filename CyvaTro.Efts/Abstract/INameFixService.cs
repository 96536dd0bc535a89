/*
 * Produces a name string from a Name, given together with a FieldValidation.
 */
using CyvaTro.Efts.Classes;
using CyvaTro.Efts.Serialization;

namespace CyvaTro.Efts.Abstract
{
	public interface INameFixService
	{
		string ToString(FieldValidation validation, Name name);
	}
}
