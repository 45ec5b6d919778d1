/*
 * Pairs a numeric Id with the push message token string to store for it.
 */
namespace SolviTo.DataService.BusinessRequests
{
    public class SetTerminalPushMessageTokenRequest
    {
        public int Id { get; set; }
        public string Token { get; set; }
    }
}
