/*
 * Wraps Facebook calls and reports outcomes through the static fbEventHandler event, so listeners
 * react when the SDK's callback answers. Answer turns a bool callback into a success or a failure
 * event. Logout raises LOGOUT at once, and Share raises an event only on failure. Friend scores
 * stay in friendScores until DeleteInfo clears them.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public enum FB_EVENTS
{
    LOGIN_SUCCESS, LOGIN_FAILED, LOGOUT,
    GIFT_SEND_SUCCESS, GIFT_SEND_FAILED, GIFT_RECEIVE_SUCCESS,
    CHALLENGE_SUCCESS, CHALLENGE_FAILED,
    FRIEND_SCORE_SUCCESS, FRIEND_SCORE_FAILED, FRIEND_LIST_SUCCESS, FRIEND_LIST_FAILED,
    SCORE_SEND_SUCCESS, SCORE_SEND_FAILED,
    CONNECTION_FAILURE, SHARE_FAILED, INVITE_SUCCESS, INVITE_FAILED
}

/// <summary>
/// The game's Facebook calls and buttons; each answer is raised as an FB_EVENTS value.
/// </summary>
public class FBActionHandler : MonoBehaviour
{
    public static FBActionHandler Instance;
    public static event Action<FB_EVENTS> fbEventHandler;

    public GameObject connect;
    [SerializeField]
    private GameObject friendList;
    public Dictionary<string, int> friendScores;

    void Awake()
    {
        // A later instance never replaces a live first one.
        Instance = (Instance == null) ? this : Instance;
    }

    static void Raise(FB_EVENTS e)
    {
        // With no subscribers, the event is dropped.
        if (fbEventHandler != null) fbEventHandler(e);
    }

    static Action<bool> Answer(FB_EVENTS success, FB_EVENTS failed)
    {
        return ok => Raise(ok ? success : failed);
    }

    public void Login()
    {
        FB.LogIn(Answer(FB_EVENTS.LOGIN_SUCCESS, FB_EVENTS.LOGIN_FAILED));
    }

    public void Logout()
    {
        FB.LogOut();
        Raise(FB_EVENTS.LOGOUT);
    }

    public void LoadScore()
    {
        FB.GetScores(scores =>
        {
            // On failure, the previous friendScores are kept.
            if (scores != null) friendScores = scores;
            Raise(scores != null ? FB_EVENTS.FRIEND_SCORE_SUCCESS : FB_EVENTS.FRIEND_SCORE_FAILED);
        });
    }

    public void GetRequests()
    {
        FB.GetRequests(requests =>
        {
            // A null list means the call failed and raises CONNECTION_FAILURE instead of a gift
            // event.
            if (requests == null)
            {
                Raise(FB_EVENTS.CONNECTION_FAILURE);
                return;
            }
            foreach (AppRequest request in requests)
            {
                // Raises one event per matching request, so two waiting gifts raise it twice; each
                // is deleted after its event.
                if (request.objectId != CONSTANT.giftID) continue;
                Raise(FB_EVENTS.GIFT_RECEIVE_SUCCESS);
                FB.DeleteRequest(request);
            }
        });
    }

    public void SendGift()
    {
        FB.SendRequest(CONSTANT.giftID, Answer(FB_EVENTS.GIFT_SEND_SUCCESS, FB_EVENTS.GIFT_SEND_FAILED));
    }

    public void Challenge()
    {
        // A null objectId is what sets a challenge apart from a gift.
        FB.SendRequest(null, Answer(FB_EVENTS.CHALLENGE_SUCCESS, FB_EVENTS.CHALLENGE_FAILED));
    }

    public void Invite()
    {
        FB.Share(CONSTANT.FB_APP_LINK, null, Answer(FB_EVENTS.INVITE_SUCCESS, FB_EVENTS.INVITE_FAILED));
    }

    public void Share()
    {
        FB.Share(CONSTANT.FB_APP_LINK, CONSTANT.FB_IMAGE, ok => { if (!ok) Raise(FB_EVENTS.SHARE_FAILED); });
    }

    public void ShowFriendListUI(bool show)
    {
        friendList.SetActive(show);
    }

    public void DeleteInfo()
    {
        friendScores = null;
    }
}
