/*
 * Request body pairing a push notification token with a PushNotificationMask.
 */
namespace SolviTo.DataService.Requests
{
    public class SetPushNotificationRequest
    {
        public string Token { get; set; }
        public PushNotificationMask Mask { get; set; }
    }

}
