namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="Models.Product"/>.
    /// </summary>
    public class ProductListFilter : Filter
    {
    }
}
