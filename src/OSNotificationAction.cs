/// <summary>Contains details about the button that was pressed for the notification. This will contain null if the button was not pressed or predefined action was not performed.</summary>
public class OSNotificationAction {
    /// <summary> Will be opened when the notification is opened by the user or instantly when predefined action button is pressed at notification received time.
    /// Will return the actionID of whatever button the user presses. If they press the notification itself then it will be default..</summary>
    public string actionID;

    /// <summary>
    /// The opened handler ignores this type, so tapping the notification and pressing one of its
    /// buttons lead to the same reward processing.
    /// </summary>
    public enum ActionType {
        Opened,
        ActionTaken
    }

    /// <summary>Will either be Opened or ActionTaken</summary>
    public ActionType type;
}
