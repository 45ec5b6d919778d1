namespace SolviTo.DataService.Objects
{
    /// <summary>
    /// Base for reference objects keyed by an integer ID.
    /// </summary>
    public class NumericDataObject
    {
        /// <summary>
        /// ID(&lt;0) indicates it is not bound to any persistent data.
        /// </summary>
        public int ID { get; set; }
        public string Name { get; set; }

        public NumericDataObject()
        {
            // Starts at -1 so a new object counts as unbound until storage assigns an ID.
            ID = -1;
        }
    }
}
