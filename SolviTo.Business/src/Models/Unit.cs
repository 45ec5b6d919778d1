namespace SolviTo.Business.Models
{
    /// <summary>
    /// Class that represents a Unit.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Unit identifier.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Unit name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Specifies whether the unit has a variable quantity or not.
        /// </summary>
        public bool IsVariable { get; set; }
        /// <summary>
        /// The package level.
        /// </summary>
        public int? PackLevel { get; set; }
    }
}
