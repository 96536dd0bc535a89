/*
 * Size units starting at KB = 1, so MB is 2 and GB is 3.
 */
namespace CyvaTro.Integration.Common.Enums
{
    public enum FileSize
    {
        KB = 1,
        MB,
        GB
    }
}
