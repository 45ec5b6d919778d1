namespace SolviTo.DataService.Objects
{
    /// <summary>
    /// Customer of a sales order, keyed by its customer number.
    /// </summary>
    public class Customer : Contact
    {
    }
}
