using System.Diagnostics;

namespace SolviTo.Business.Models
{
    /// <summary>
    /// Class that represents a User.
    /// </summary>
    [DebuggerDisplay("ID={ID}, Name={Name}")]
    public class User
    {
        /// <summary>
        /// User identifier.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// User name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Info 1
        /// </summary>
        public string Info1 { get; set; }
        /// <summary>
        /// Info 2
        /// </summary>
        public string Info2 { get; set; }
        /// <summary>
        /// Info 3
        /// </summary>
        public string Info3 { get; set; }
        /// <summary>
        /// User identification number. Can be used for chip authentication.
        /// </summary>
        public string ChipID { get; set; }
        /// <summary>
        /// Email address.
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Project number.
        /// </summary>
        public string ProjectNumber { get; set; }
        /// <summary>
        /// Project group number.
        /// </summary>
        public string ProjectGroupNumber { get; set; }
    }
}
