namespace SolviTo.Business.Tools
{
    /// <summary>
    /// A wrapper around a value that may or may not be set.
    /// </summary>
    public interface IValueWrapper
    {
        /// <summary>
        /// Specifies whether a value is set.
        /// </summary>
        bool HasValue { get; }
    }
}
