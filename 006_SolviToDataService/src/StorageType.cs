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
        Files = 1001
    }
}
