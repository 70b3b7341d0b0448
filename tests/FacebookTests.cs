/*
 * Drives the FBActionHandler singleton through login, logout, gifts, challenges, invites, shares
 * and a disabled event receiver. Each test checks the analytics lines written to the captured
 * console, whether the connect button and popups are active, the friend scores and the coin
 * balance.
 */
using System;
using Facebook.Unity;
using Notification;
using UnityEngine;
using Xunit;

public class FacebookTests : SceneTest
{
    /// <summary>
    /// Reads Instance on every use rather than caching it in a field.
    /// </summary>
    static FBActionHandler Facebook { get { return FBActionHandler.Instance; } }

    [Fact]
    public void LoginConnectsAndLogoutResets()
    {
        // A score set before login is expected to show up in friendScores afterwards.
        FB.scores["Ann"] = 120;
        Facebook.Login();
        Assert.Contains("Analytics Facebook_Logged_In", console.ToString());
        Assert.False(Facebook.connect.activeSelf);
        Assert.Equal(120, Facebook.friendScores["Ann"]);
        // Opens the friend list first, so the later check proves that Logout hides it.
        Facebook.ShowFriendListUI(true);
        Facebook.Logout();
        Assert.False(Scene.Get<GameObject>("Friend list").activeSelf);
        Assert.True(Facebook.connect.activeSelf);
        // Logout is expected to set the scores to null, not just empty them.
        Assert.Null(Facebook.friendScores);
    }

    [Fact]
    public void AWaitingGiftGivesCoinsOnceAndASentGiftTakesThem()
    {
        FB.requests.Add(new AppRequest { objectId = CONSTANT.giftID });
        Facebook.Login();
        // Logging in twice with one waiting gift still gives 25 coins, not 50, so the gift is
        // credited only once.
        Facebook.Login();
        Assert.Equal(25, Coins);
        // Sending a gift takes the balance from 25 back to 0.
        Facebook.SendGift();
        Assert.Equal(0, Coins);
        Assert.Contains("Analytics Facebook_Gift_Given", console.ToString());
    }

    [Fact]
    public void ChallengeInviteAndShareReportOrOpenTheErrorPopup()
    {
        // Offline, each of the three actions should open the oops popup.
        FB.offline = true;
        foreach (Action action in new Action[] { Facebook.Challenge, Facebook.Invite, Facebook.Share })
        {
            action();
            Assert.True(Scene.Get<GameObject>("Popup").activeSelf);
            Assert.Equal(Messages.oops, Scene.Text("Popup title"));
            // Closing the popup stops the previous action's popup from passing the next check.
            Notify.Instance.OnClickClose();
        }
        FB.offline = false;
        // Only challenge and invite are rerun online, and only their analytics lines are checked.
        Facebook.Challenge();
        Facebook.Invite();
        Assert.Contains("Analytics Facebook_Challenged", console.ToString());
        Assert.Contains("Analytics Facebook_Invited", console.ToString());
    }

    [Fact]
    public void ADisabledReceiverHandlesNothingAndAFailedLoginShowsThePrompt()
    {
        // With the receiver disabled, the login result is never handled, so there is no analytics
        // line and connect stays active.
        Scene.Get<FBEventReceiver>("Facebook events").enabled = false;
        Facebook.Login();
        Assert.DoesNotContain("Facebook_Logged_In", console.ToString());
        Assert.True(Facebook.connect.activeSelf);
        Scene.Get<FBEventReceiver>("Facebook events").enabled = true;
        // Hiding connect first means the final check proves that the failed login turned it back
        // on.
        Facebook.connect.SetActive(false);
        FB.offline = true;
        Facebook.Login();
        Assert.True(Facebook.connect.activeSelf);
    }
}
