using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Present only in DactyScan32
    /// </summary>
    [Flags]
    public enum DisplayFeatures : uint
    {
        /// <summary>
        /// Override the default 'Increased contrast' feature by limiting it to a predefined intermediate value and by removing the possibilityy of choosing also to use the maximum contrast
        /// </summary>
        IntermediateLimit = 1 << 0,

        /// <summary>
        /// Support Italian language
        /// </summary>
        LanguageSetting = 1 << 1
    }
}
