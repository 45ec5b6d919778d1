/*
 * Plain data holder for one user row, with settable properties and no logic.
 */
namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync and system/me row of a user.
    /// </summary>
    public class User
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Login { get; set; }
        public string ChipID { get; set; }
        public string Language { get; set; }
        public string Culture { get; set; }
        /// <summary>
        /// DepartmentID and FactoryID are nullable, so a user may have neither; the Department and
        /// Factory strings beside them are separate fields that nothing here keeps in step with the
        /// IDs.
        /// </summary>
        public int? DepartmentID { get; set; }
        public string Department { get; set; }
        public int? FactoryID { get; set; }
        public string Factory { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public string ProjectNumber { get; set; }
        public string ProjectGroupNumber { get; set; }
        public bool Deleted { get; set; }
    }
}
