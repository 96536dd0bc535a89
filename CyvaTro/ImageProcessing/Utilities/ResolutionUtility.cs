/*
 * Holds the 500 dpi resolution as a shared named constant.
 */
namespace CyvaTro.ImageProcessing.Utilities;

public static class ResolutionUtility
{
    public const int Dpi500 = 500;
}
