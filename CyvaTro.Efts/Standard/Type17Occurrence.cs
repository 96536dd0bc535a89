/*
 * Typed collection of Type17 records that adds nothing to Occurrence.
 */
namespace CyvaTro.Efts.Standard;

public class Type17Occurrence : Occurrence<Type17>
{
}
