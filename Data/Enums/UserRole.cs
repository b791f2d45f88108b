/*
 * Roles take implicit values, from Guest as 0 to Moderator as 3.
 */
namespace Data.Enums
{
    public enum UserRole
    {
        Guest,
        Admin,
        Member,
        Moderator
    }
}
