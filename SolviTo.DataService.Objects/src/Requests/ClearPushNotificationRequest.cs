/*
 * Request body that holds only a push notification token.
 */
namespace SolviTo.DataService.Requests
{
    public class ClearPushNotificationRequest
    {
        public string Token { get; set; }
    }
}
