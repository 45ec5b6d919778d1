namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// A record with a Deleted flag for update handling.
    /// </summary>
    public interface IUpdatable
    {
        bool Deleted { get; set; }
    }

    /// <summary>
    /// A record with a typed ID and a Deleted flag for update handling.
    /// </summary>
    public interface IUpdatable<T> : IUpdatable
    {
        T ID { get; set; }
    }
}
