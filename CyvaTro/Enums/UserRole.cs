/*
 * User roles numbered from Offline, which is 0, to SuperUser, which is 3; Offline is the default
 * value.
 */
namespace CyvaTro.Enums
{
    public enum UserRole
    {
        Offline,

        User,

        Admin,

        SuperUser
    }
}
