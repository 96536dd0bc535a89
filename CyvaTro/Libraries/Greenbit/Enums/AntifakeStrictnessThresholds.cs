namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// This list specifies strictness threshold levels of SW antifake feature
    /// </summary>
    public enum AntifakeStrictnessThresholds
    {
        /// <summary>
        /// A larger number is stricter, and the steps between levels are uneven.
        /// </summary>
        Maximum = 150,

        High = 100,

        Medium = 90,

        Low = 70
    }
}
