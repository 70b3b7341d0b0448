// Stand-in for the OneSignal push SDK: no push service or device here. It keeps the handlers set
// at EndInit and the player's tags in memory; Deliver hands a notification to the handlers as
// the device would.
using System;
using System.Collections.Generic;

public static class OneSignal
{
    public enum OSInFocusDisplayOption { None }
    public enum LOG_LEVEL { DEBUG }

    public static Dictionary<string, string> tags = new Dictionary<string, string>();
    static Action<OSNotification> received;
    static Action<OSNotificationOpenedResult> opened;

    public class Builder
    {
        Action<OSNotification> onReceived;
        Action<OSNotificationOpenedResult> onOpened;

        public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler) { onOpened = handler; return this; }
        public Builder HandleNotificationReceived(Action<OSNotification> handler) { onReceived = handler; return this; }
        public Builder InFocusDisplaying(OSInFocusDisplayOption option) { return this; }
        public Builder Settings(Dictionary<string, bool> settings) { return this; }
        public void EndInit() { received = onReceived; opened = onOpened; }
    }

    public static Builder StartInit(string appId, string googleProjectNumber) { return new Builder(); }
    public static void SendTag(string key, string value) { tags[key] = value; }
    public static void DeleteTag(string key) { tags.Remove(key); }
    public static void SetLogLevel(LOG_LEVEL logLevel, LOG_LEVEL visualLevel) { }

    // Received: the game is running when it arrives; tapped: the player opened it.
    public static void Deliver(OSNotificationPayload payload, bool tapped)
    {
        OSNotification notification = new OSNotification { payload = payload, isAppInFocus = !tapped, shown = tapped };
        if (tapped) opened(new OSNotificationOpenedResult { notification = notification, action = new OSNotificationAction() });
        else received(notification);
    }
}
