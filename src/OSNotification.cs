/// <summary>
/// Only payload is passed on for processing, so focus, shown state and display type do not change
/// whether or how a reward is granted.
/// </summary>
public class OSNotification {

    /// <summary>Returns true if the app was in focus when the notification arrived.</summary>
    public bool isAppInFocus;

    /// Whether the notification was shown or not.
    public bool shown;

    /// Whether the notification was silent or not.
    public bool silentNotification;

    /// Unique Identifier for the notification. Corresponds to the android notification id.
    public int androidNotificationId;

    public enum DisplayType {
        Notification,
        InAppAlert,
        None
    }
    public DisplayType displayType;

    /// <summary>Contains the contents of the notification.</summary>
    public OSNotificationPayload payload;
}
