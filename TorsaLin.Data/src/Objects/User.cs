/*
 * SQLite entity for the User table implementing IUser, adding login, language, culture,
 * department, factory, info and project fields beyond the interface members.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("User")]
    public class User : IUser
    {
        [PrimaryKey] public string ID { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Login { get; set; }

        public string ChipID { get; set; }

        public string Language { get; set; }

        public string Culture { get; set; }

        public string DepartmentID { get; set; }

        public string Department { get; set; }

        public string FactoryID { get; set; }

        public string Factory { get; set; }

        public string Info1 { get; set; }

        public string Info2 { get; set; }

        public string Info3 { get; set; }

        public string ProjectNumber { get; set; }

        public string ProjectGroupNumber { get; set; }

        /// <summary>
        /// Computed and marked Ignore, so it is never stored; every User instance reports itself as
        /// internal.
        /// </summary>
        [Ignore]
        public bool IsExternal => false;
    }
}
