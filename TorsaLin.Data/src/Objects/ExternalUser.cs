/*
 * Stores an external user with name, email and chip ID, and reports itself as external through
 * IUser.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("ExternalUser")]
    public class ExternalUser : IUser, IUpdatable<string>
    {
        [PrimaryKey]
        public string ID { get; set; }

        [Ignore]
        public bool Deleted { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string ChipID { get; set; }

        /// <summary>
        /// Constant true and never stored, so every ExternalUser counts as external.
        /// </summary>
        [Ignore]
        public bool IsExternal => true;
    }
}
