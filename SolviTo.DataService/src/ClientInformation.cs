namespace SolviTo.DataService
{
    /// <summary>
    /// Wrap up json object from task manager client API
    /// </summary>
    public class ClientInformation
    {
        /// <summary>
        /// Three free-form strings with no shown meaning; whatever the server sends lands here as
        /// is.
        /// </summary>
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
    }
}
