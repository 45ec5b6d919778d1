/*
 * Request body with terminal configuration data text and a name.
 */
namespace SolviTo.DataService.Requests
{
    public class TerminalConfigUpdateRequest
    {
        public string ConfigData { get; set; }
        public string Name { get; set; }
    }
}
