/*
 * Request type with no members; it carries no data.
 */
namespace SolviTo.DataService.Requests
{
    public class TerminalConfigCreateRequest
    {
    }
}
