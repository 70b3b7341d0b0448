/// <summary>Encapsulates the notification and the action that was taken on the notification</summary>
public class OSNotificationOpenedResult  {
    /// <summary>Contains details about button that was pressed for the notification. This will contain null if the button was not pressed or predefined action was not performed.</summary>
    public OSNotificationAction action;

    /// <summary>The notification which was opened/received.</summary>
    public OSNotification notification;
}
