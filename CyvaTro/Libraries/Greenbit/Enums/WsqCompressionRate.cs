namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// These are plain float constants rather than an enum, so any rate in between can also be
    /// passed. Zero turns WSQ off and produces bitmaps instead.
    /// </summary>
    public static class WsqCompressionRate
    {
        /// <summary>
        /// disables wsq and generates bitmaps
        /// </summary>
        public const float ZeroRate = 0.0f;

        /// <summary>
        /// 10:1 compression ratio. (Recommended by FBI)
        /// </summary>
        public const float Recommended = 0.75f;

        /// <summary>
        /// For 5000ppi, lossless ratio is 1:1 (no loss). This can be used for other resolutions.
        /// </summary>
        public const float RateLossless = 1.0f;

        /// <summary>
        /// for other resolutions only, (besides 1000ppi and 2000ppi). gives the best compression possible.
        /// </summary>
        public const float Alternative = 2.25f;
    }
}
