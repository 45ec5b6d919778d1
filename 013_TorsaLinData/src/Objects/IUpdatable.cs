namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// A record with a typed ID and a Deleted flag for update handling.
    /// </summary>
    public interface IUpdatable<T>
    {
        T ID { get; set; }

        bool Deleted { get; set; }
    }
}
