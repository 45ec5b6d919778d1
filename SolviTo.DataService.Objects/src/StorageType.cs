namespace SolviTo.DataService
{
    public enum StorageType
    {
        /// <summary>
        /// Update storage.
        /// </summary>
        Updates = 1000,
        /// <summary>
        /// File storage
        /// </summary>
        Files = 1001,
        /// <summary>
        /// Client storage area.
        /// </summary>
        Client = 1002,
        /// <summary>
        /// Product (program update) storage area.
        /// </summary>
        Products = 1003,
        /// <summary>
        /// Customer storage area.
        /// </summary>
        Customer = 1004
    }
}
