namespace SolviTo.DataService.Objects
{
    /// <summary>
    /// Status on an order.
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>
        /// Status is automatic.
        /// </summary>
        Auto = -1,
        /// <summary>
        /// New order.
        /// </summary>
        New = 0,
        /// <summary>
        /// Partly completed.
        /// </summary>
        PartlyCompleted = 1,
        /// <summary>
        /// Order is completed.
        /// </summary>
        FullyCompleted = 2,
        /// <summary>
        /// Order is canceled.
        /// </summary>
        Canceled = 3,
        /// <summary>
        /// Order is visible.
        /// </summary>
        Visible = 4
    }
}
