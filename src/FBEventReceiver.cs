/*
 * Turns Facebook result events from the static FBActionHandler.fbEventHandler into game reactions
 * while this component is enabled. A switch sends each event value to analytics reports, UI
 * changes on FBActionHandler.Instance, currency changes or a shared error popup.
 */
using System.Linq.Expressions;
using com.ralvetro.services.Analytics;
using Notification;
using UnityEngine;

public class FBEventReceiver : MonoBehaviour {
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable ties the handler to the enabled state, so a
    /// disabled or destroyed receiver does not stay attached to the static event.
    /// </summary>
    void OnEnable() {
        FBActionHandler.fbEventHandler += FBEventReceived;
    }

    void OnDisable() {
        FBActionHandler.fbEventHandler -= FBEventReceived;
    }

    /// <summary>
    /// Title and message each pass a lambda over a Messages member to Localize.GetMemberName and
    /// feed the result to GetTextValue; the popup uses the ERROR type.
    /// </summary>
    void ErrorPopup() {
        Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName<string>(() => Messages.oops)),
                         Localize.Instance.GetTextValue(Localize
                                                            .GetMemberName<string>(() =>
                                                                                       Messages
                                                                                           .there_was_a_problem_connection_to_the_network)),
                         Notification.TYPE.ERROR);
    }

    /// <summary>
    /// Each event is logged first; values with no case or an empty case do nothing beyond that log.
    /// </summary>
    void FBEventReceived(FB_EVENTS events) {
        Debug.Log("Event Name " + events.ToString());
        switch (events) {
            case FB_EVENTS.LOGIN_SUCCESS:
                AnalyticsService.Report("Facebook_Logged_In");
                FBActionHandler.Instance.LoadScore();
                FBActionHandler.Instance.GetRequests();
                FBActionHandler.Instance.connect.SetActive(false);
                break;
            // LOGIN_FAILED and LOGOUT share the same reset: hide the friend list, show connect
            // again and call DeleteInfo.
            case FB_EVENTS.LOGIN_FAILED:
                FBActionHandler.Instance.ShowFriendListUI(false);
                FBActionHandler.Instance.connect.SetActive(true);
                FBActionHandler.Instance.DeleteInfo();
                break;
            case FB_EVENTS.LOGOUT:
                FBActionHandler.Instance.ShowFriendListUI(false);
                FBActionHandler.Instance.connect.SetActive(true);
                FBActionHandler.Instance.DeleteInfo();
                break;
            case FB_EVENTS.GIFT_SEND_SUCCESS:
                // A sent gift takes 25 currency and GIFT_RECEIVE_SUCCESS gives 25, so one send
                // plus one receive leaves the balance unchanged.
                CurrencyManager.instance.TakeVirtualCurrency(25);
                AnalyticsService.Report("Facebook_Gift_Given");
                break;
            case FB_EVENTS.GIFT_SEND_FAILED:
                // Failed gift, challenge, share and invite events and CONNECTION_FAILURE all show
                // the same network error popup.
                ErrorPopup();
                break;
            case FB_EVENTS.CHALLENGE_SUCCESS:
                AnalyticsService.Report("Facebook_Challenged");
                break;
            case FB_EVENTS.CHALLENGE_FAILED:
                ErrorPopup();
                break;
            case FB_EVENTS.FRIEND_SCORE_SUCCESS:
                FBActionHandler.Instance.connect.SetActive(false);
                break;
            case FB_EVENTS.FRIEND_SCORE_FAILED:
                break;
            case FB_EVENTS.FRIEND_LIST_SUCCESS:
                break;
            case FB_EVENTS.FRIEND_LIST_FAILED:
                break;
            case FB_EVENTS.SCORE_SEND_SUCCESS:
                break;
            case FB_EVENTS.SCORE_SEND_FAILED:
                break;
            case FB_EVENTS.CONNECTION_FAILURE:
                ErrorPopup();
                break;
            case FB_EVENTS.SHARE_FAILED:
                ErrorPopup();
                break;
            case FB_EVENTS.INVITE_SUCCESS:
                AnalyticsService.Report("Facebook_Invited");
                break;
            case FB_EVENTS.INVITE_FAILED:
                ErrorPopup();
                break;
            case FB_EVENTS.GIFT_RECEIVE_SUCCESS:
                CurrencyManager.instance.GiveVirtualCurrency(25);
                break;
        }
    }
}
