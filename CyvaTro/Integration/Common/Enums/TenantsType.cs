/*
 * String constants for tenant roles, each written as "Tenant:" followed by a name, with AllTenant
 * using "All" and Email using "Email" in that position. The values are plain strings, so any
 * comparison matches only the exact text, and changing a value changes which role strings match
 * it.
 */
namespace CyvaTro.Integration.Common.Enums
{
    public static class TenantRoles
    {
        public const string AllTenant = "Tenant:All";
        public const string CyvaTro = "Tenant:CyvaTro";
        public const string BraveRix = "Tenant:BraveRix";
        public const string Renrilio = "Tenant:Renrilio";
        public const string CaltaraCorpSec = "Tenant:CaltaraCorpSec";
        public const string SeldavioUSA = "Tenant:SeldavioUSA";
        public const string GarnoLio = "Tenant:GarnoLio";
        public const string BelneRex = "Tenant:BelneRex";
        public const string WeltaTia = "Tenant:WeltaTia";
        public const string Selrotro = "Tenant:Selrotro";
        public const string Anthem = "Tenant:Anthem";
        public const string ZenlaVik = "Tenant:ZenlaVik";
        public const string Landefen = "Tenant:Landefen";
        public const string Email = "Tenant:Email";
    }
}
