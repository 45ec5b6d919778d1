namespace SolviTo.DataService.Core.Internal
{
    /// <summary>
    /// Empty JSON body ({}) for POST list calls that take no filter.
    /// </summary>
    public class EmptyResponse
    {
    }
}
