namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of an allergen.
    /// </summary>
    public class Allergen
    {
    }
}
