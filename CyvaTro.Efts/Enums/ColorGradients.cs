namespace CyvaTro.Efts.Enums
{
    /// <summary>
    /// Each property returns a fixed string literal, so callers compare gradient names by value.
    /// Because this is a static class rather than an enum, a new gradient means adding another
    /// property here.
    /// </summary>
    public static class ColorGradients
    {
        /// <summary>Clear Gradient</summary>
        public static string Clear => "ClearGradient";

        /// <summary>Gray Gradient</summary>
        public static string Gray => "GrayGradient";

        /// <summary>Light Gray Gradient</summary>
        public static string LightGray => "LightGrayGradient";

        /// <summary>Light Gray Gradient 2</summary>
        public static string LightGray2 => "LightGrayGradient2";

        /// <summary>Blue Gradient</summary>
        public static string Blue => "BlueGradient";

        /// <summary>Green Gradient</summary>
        public static string Green => "GreenGradient";

        /// <summary>Yellow Green Gradient</summary>
        public static string YellowGreen => "YellowGreenGradient";

        /// <summary>Yellow Gradient</summary>
        public static string Yellow => "YellowGradient";

        /// <summary>Orange Gradient</summary>
        public static string Orange => "OrangeGradient";

        /// <summary>Red Gradient</summary>
        public static string Red => "RedGradient";
    }
}
