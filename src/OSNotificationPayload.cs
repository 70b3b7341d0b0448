using System.Collections.Generic;

/// <summary>
/// Plain data carrier for one notification's contents. The reward flow reads only title, body and
/// additionalData. A null or empty title is shown as the default heading, and the reward amount
/// comes from additionalData.
/// </summary>
public class OSNotificationPayload {

    // <summary>The GCM or FNS notification id.</summary>
    public string notificationID;

    /// The name of the sound file that needs to be played when notification arrives.
    public string sound;

    /// <summary>Title of the notification. This normally corresponds to the app name.</summary>
    public string title;

    /// <summary>The body of the notification. This is the primary message displayed in the notification.</summary>
    public string body;

    /// <summary>Subtitle of the notification.</summary>
    public string subtitle;

    /// <summary>
    /// This method returns the url associated with this notification
    /// This url will be opened when the notification is touched in case if this is not null.
    /// </summary>
    public string launchURL;

    /// <summary>Any custom key value pair that needs to be sent with this notification is appended in this dictionary as key value pair.</summary>
    public Dictionary<string, object> additionalData;
    /// <summary>
    /// Button definitions sent with the notification, keyed as the payload supplies them. The
    /// reward flow does not look at them.
    /// </summary>
    public Dictionary<string, object> actionButtons;

    /// <summary>
    /// If false, iOS will not launch the app (i.e. open it or bring it to the foreground)
    /// when the notification is touched.
    /// This property will have no effect on Android
    /// The default value for this property is TRUE.
    /// You can find more documentation <a href="http://developer.apple.com/library/ios/documentation/iPhone/Conceptual/iPhoneOSProgrammingGuide/PerformanceTuning/PerformanceTuning.html">here</a>
    /// </summary>
    public bool contentAvailable;

    public int badge;

    public string smallIcon;

    /// <summary>Used in place of the app icon in the notification drawer.</summary>
    public string largeIcon;

    /// <summary>An image to be shown when the notification is expanded</summary>
    public string bigPicture;

    public string smallIconAccentColor;

    public string ledColor;

    /// <summary>Set the visibility for the notification on the lock screen</summary>
    public int lockScreenVisibility = 1;

    public string groupKey;

    public string groupMessage;

    public string fromProjectNumber;
}
