/*
 * Session key names in which each constant equals its own identifier through nameof, so renaming a
 * member also changes the key string it stands for.
 */
namespace CyvaTro.Integration.Common.Enums;

public static class SessionKeys
{
    public const string EncryptionIV = nameof(EncryptionIV);
    public const string Tenant = nameof(Tenant);
    public const string Client = nameof(Client);
    public const string ReferrerUrl = nameof(ReferrerUrl);
    public const string RedirectCount = nameof(RedirectCount);
}
