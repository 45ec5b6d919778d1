using System;

namespace SolviTo.DataService.Objects
{
    /// <summary>
    /// Type of an order.
    /// </summary>
    public enum OrderLevel
    {
        /// <summary>
        /// Type 0.
        /// </summary>
        Level0 = 0,
        /// <summary>
        /// Type 1.
        /// </summary>
        Level1 = 1,
        /// <summary>
        /// Has transactions.
        /// </summary>
        HasTransactions = 1,
        /// <summary>
        /// Full order.
        /// </summary>
        Full = 2
    }
}
