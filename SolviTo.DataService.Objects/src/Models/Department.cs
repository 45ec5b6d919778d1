/*
 * Plain data holder for one department row, with settable properties and no logic.
 */
namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a department.
    /// </summary>
    public class Department
    {
        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable: a department may have no country.
        /// </summary>
        public int? CountryID { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
    }
}
