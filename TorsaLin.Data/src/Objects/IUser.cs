/*
 * User contract with a read-only IsExternal; the User class returns false for it.
 */
namespace TorsaLin.Data.Objects
{
    public interface IUser
    {
        string ID { get; set; }

        string Name { get; set; }

        string Email { get; set; }

        string ChipID { get; set; }

        bool IsExternal { get; }
    }
}
