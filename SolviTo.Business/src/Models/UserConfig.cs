namespace SolviTo.Business.Models
{
    /// <summary>
    /// Class that represents a User Configuration.
    /// </summary>
    public class UserConfig
    {
        /// <summary>
        /// User configuration identifier.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// The user identifier.
        /// </summary>
        public int UserID { get; set; }
        /// <summary>
        /// Value of User Config context.
        /// </summary>
        public string Context { get; set; }
        /// <summary>
        /// Value of User Config key.
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Value of User Config value.
        /// </summary>
        public string Value { get; set; }
    }
}
