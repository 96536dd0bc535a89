/*
 * Declares an empty class with only a no-op parameterless constructor.
 */
namespace CyvaTro.Libraries.Greenbit.Services;

public class Diagnostic
{
    #region Constructor

    public Diagnostic()
    {
    }

    #endregion
}
