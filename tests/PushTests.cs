/*
 * Feeds notification payloads through OneSignal.Deliver and checks the push popup, the coins
 * credited from the payload's virtualCurrency entry and the clearing of the handler's statics on
 * hide. It also checks that a reward waits while in play and that the playerType tag is set from a
 * best score.
 */
using System.Collections.Generic;
using com.ralvetro.services.PushNotificationService;
using UnityEngine;
using Xunit;

public class PushTests : SceneTest
{
    /// <summary>
    /// Carries the amount as the string "50", and the tests expect it to be credited as 50 coins.
    /// </summary>
    static OSNotificationPayload Reward(string title)
    {
        return new OSNotificationPayload
        {
            title = title, body = "50 coins",
            additionalData = new Dictionary<string, object> { { "virtualCurrency", "50" } }
        };
    }

    [Fact]
    public void APushRewardInTheMenuShowsThePopupAndCreditsTheCoins()
    {
        Scene.Frames(0.1f);
        OneSignal.Deliver(Reward("Gift"), false);
        Assert.True(Scene.Get<GameObject>("Push components").activeSelf);
        Assert.Equal("Gift", Scene.Text("Push title"));
        Assert.Equal("50 coins", Scene.Text("Push message"));
        Assert.Equal(50, Coins);
        PushNotification.Instance.HideNotification();
        // The concatenation is empty only if both the title and the message were cleared.
        Assert.Equal("", PushNotificationHandler.title + PushNotificationHandler.message);
        Assert.Equal(0, PushNotificationHandler.amount);
    }

    [Fact]
    public void TheExpertiseTagFollowsTheThresholds()
    {
        // Each best score below must map to its tag, and the tests pin only these three samples.
        foreach ((int best, string tag) in new[] { (50, "beginner"), (300, "average"), (600, "expert") })
        {
            PushNotificationHandler.Instance.SetPlayerExpertise(best);
            Assert.Equal(tag, OneSignal.tags["playerType"]);
        }
    }

    [Fact]
    public void APushInPlayWaitsForThePopupBackInTheMenu()
    {
        Scene.Frames(0.1f);
        GlobalData.isInGamePlay = true;
        // While in play, a reward with an empty title credits nothing yet.
        OneSignal.Deliver(Reward(""), false);
        Assert.Equal(0, Coins);
        GlobalData.isInGamePlay = false;
        // Rebuilding the menu after play shows the held reward under the default title and credits
        // it.
        Scene.Build("Menu");
        Scene.Frames(1f);
        Assert.Equal(PushNotificationHandler.defaultNotificationTitle, Scene.Text("Push title"));
        Assert.Equal(50, Coins);
    }

    [Fact]
    public void APushWithoutCoinsChangesNothingAndAnOpenedOneRewards()
    {
        Scene.Frames(0.1f);
        // A payload with no virtualCurrency entry keeps the popup hidden and leaves the title
        // blank.
        OneSignal.Deliver(new OSNotificationPayload { title = "News", additionalData = new Dictionary<string, object>() }, false);
        Assert.False(Scene.Get<GameObject>("Push components").activeSelf);
        Assert.Equal("", Scene.Text("Push title"));
        // The same reward delivered with the second argument true still credits 50 coins.
        OneSignal.Deliver(Reward("Gift"), true);
        Assert.Equal(50, Coins);
    }
}
