namespace SolviTo.Business.Forms
{
    /// <summary>
    /// The form used to create a print job.
    /// </summary>
    public class PrintJobForm : Form
    {
        /// <summary>
        /// Printer identifier.
        /// </summary>
        public int? PrinterID { get; set; }
        /// <summary>
        /// Content with label commands.
        /// </summary>
        public string PrintData { get; set; }
        /// <summary>
        /// Number of copies.
        /// </summary>
        public int? Copies { get; set; }
        /// <summary>
        /// User identifier.
        /// </summary>
        public int? UserID { get; set; }
        /// <summary>
        /// Terminal identifier.
        /// </summary>
        public int? TerminalID { get; set; }
    }
}
