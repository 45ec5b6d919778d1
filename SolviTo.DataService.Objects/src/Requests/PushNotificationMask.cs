using System;

namespace SolviTo.DataService.Requests
{
    /// <summary>
    /// Members are bit flags, so new members need fresh powers of two.
    /// </summary>
    [Flags]
    public enum PushNotificationMask
    {
        /// <summary>
        /// No notifications will be received.
        /// </summary>
        None = 0,
        /// <summary>
        /// Receive notification alerts.
        /// </summary>
        Alerts = 1,
    }
}
