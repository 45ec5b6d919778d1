namespace SolviTo.DataService.Objects
{
    /// <summary>
    /// Status on order line.
    /// </summary>
    public enum OrderLineStatus
    {
        /// <summary>
        /// New order.
        /// </summary>
        New = 0,
        /// <summary>
        /// Order is partly completed.
        /// </summary>
        PartlyCompleted = 1,
        /// <summary>
        /// Order is completed.
        /// </summary>
        FullyCompleted = 2,
        /// <summary>
        /// Order is canceled.
        /// </summary>
        Canceled = 3
    }
}
