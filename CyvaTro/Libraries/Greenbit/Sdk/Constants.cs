/*
 * Holds two integer limits, 127 and 20, as compile-time constants.
 */
namespace CyvaTro.Libraries.Greenbit.Sdk;

public class Constants
{
    public const int MAX_PLUGGED_DEVICE_NUM = 127;
    public const int MAX_SN_LENGHT = 20;
}
