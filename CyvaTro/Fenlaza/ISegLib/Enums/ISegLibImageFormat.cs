namespace Fenlaza.ISegLib.Enums
{
    /// <summary>
    /// Supported image formats.
    /// </summary>
    public enum ISegLibImageFormat
    {
        Bmp = 0,
        Png = 1,
        /// <summary>
        /// Numbers jump from 1 to 5; values 2 to 4 name no format.
        /// </summary>
        Wsq = 5,
        Jpeg2K = 6
    }
}
