namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of printers.
    /// </summary>
    public class PrinterListFilter : Filter
    {
        /// <summary>
        /// Specifies a printer identifier to be used as filter.
        /// </summary>
        public int? PrinterID { get; set; }
        /// <summary>
        /// Specifies a printer name to be used as filter.
        /// </summary>
        public string PrinterName { get; set; }
        /// <summary>
        /// Specifies a factory identifier to be used as filter.
        /// </summary>
        public int? FactoryID { get; set; }
        /// <summary>
        /// Specifies a department identifier to be used as filter.
        /// </summary>
        public int? DepartmentID { get; set; }
        /// <summary>
        /// Specifies a printer application to be used as filter.
        /// </summary>
        public int? PrinterApplicationID { get; set; }
        /// <summary>
        /// Specifies a printer quee type identifier to be used as filter.
        /// </summary>
        public PrinterQueueType? QueueType { get; set; }
    }
}
