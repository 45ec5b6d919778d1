namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of an allergen alias.
    /// </summary>
    public class AllergenAlias
    {
    }
}
