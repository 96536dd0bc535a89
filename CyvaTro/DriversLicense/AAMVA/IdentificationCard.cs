using System;

namespace CyvaTro.DriversLicense.AAMVA
{
    /// <summary>
    /// The holder's data read from an AAMVA driver's licence or identification card.
    /// </summary>
    public class IdentificationCard
    {
        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string Address { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string EyeColor { get; set; }

        /// <summary>
        /// Starts as a zero height rather than null, so Feet and Inches can be read even when the
        /// card gives no height.
        /// </summary>
        public Height Height { get; set; } = new Height();

        public Enums.Sex Sex { get; set; }
    }

    /// <summary>
    /// A height in feet and inches.
    /// </summary>
    public class Height
    {
        /// <summary>
        /// Feet and Inches derive from this value: 70 gives 5 feet 10 inches.
        /// </summary>
        public int TotalInches { get; set; }

        public int Feet => TotalInches / 12;

        public int Inches => TotalInches % 12;
    }
}

namespace CyvaTro.DriversLicense.AAMVA.Enums
{
    public enum Sex
    {
        Undefined,
        Male,
        Female
    }
}
