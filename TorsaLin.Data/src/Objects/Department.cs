using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Department row; Country is filled in by BusinessLayer.GetDepartmentByID, never stored.
    /// </summary>
    [Table("Department")]
    public class Department
    {
        [PrimaryKey]
        public string ID { get; set; }

        public string Name { get; set; }
        public string CountryID { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }

        [Ignore]
        public Country Country { get; set; }
    }
}
