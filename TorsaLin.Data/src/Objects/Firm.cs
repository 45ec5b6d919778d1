using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Local company row; at most one is marked Default (kept by BusinessLayer.AddFirm/UpdateFirm).
    /// </summary>
    [Table("Firm")]
    public class Firm
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string Name { get; set; }
        public string CustomerNo { get; set; }
        public string Contact { get; set; }
        public bool Default { get; set; }
    }
}
