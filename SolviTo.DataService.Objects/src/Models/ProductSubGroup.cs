using System;

namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Product sub group linked to a product group.
    /// </summary>
    public class ProductSubGroup
    {
        /// <summary>
        /// Created datetime.
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// True if the product sub group is deleted, else False.
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Product sub group ID.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Modified datetime.
        /// </summary>
        public DateTime Modified { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Product group ID.
        /// </summary>
        public int? ParentID { get; set; }
    }
}
