namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Links a product to an allergen.
    /// </summary>
    public class ProductAllergenLink
    {
    }
}
