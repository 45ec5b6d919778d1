/*
 * SQLite link row putting a user in a group, storing the group name beside its ID; ID
 * autoincrements.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("UserGroupLink")]
    public class UserGroupLink
    {
        [PrimaryKey, AutoIncrement] public int ID { get; set; }

        public string UserID { get; set; }

        public string GroupID { get; set; }

        public string GroupName { get; set; }
    }
}
