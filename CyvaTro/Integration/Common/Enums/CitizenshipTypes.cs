/*
 * Citizenship categories as string constants whose values equal their member names.
 */
namespace CyvaTro.Integration.Common.Enums
{
    public static class CitizenshipTypes
    {
        public const string Citizen = "Citizen";
        public const string Resident = "Resident";
        public const string Other = "Other";
    }
}
