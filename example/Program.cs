/*
 * Main walks through the game in a fixed order. It builds the scene and advances frames with
 * Scene.Frames or Engine.Frame, so that Start, Update, Invokes and coroutines run. Between frames
 * it calls the game's handlers directly, as a tap, a push or a Facebook answer would, and prints
 * UI texts and the coin balance after each step. Every section works on the one scene Build made
 * and on static state that earlier sections leave behind, such as PlayerPrefs, OneSignal.tags and
 * FB, so reordering the sections changes what later ones print.
 */
using System.Collections.Generic;
using com.ralvetro.services.PushNotificationService;
using Facebook.Unity;
using Notification;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, runs frames and walks once through each job as a player would,
/// printing what the player sees and what leaves the game.
/// </summary>
public static class Program
{
    static void Say(string line) { System.Console.WriteLine(line); }
    /// <summary>
    /// Reads the balance straight from PlayerPrefs under "vc", the key that CurrencyManager gives
    /// and takes coins through in IStore.
    /// </summary>
    static void Coins() { Say("Coins: " + PlayerPrefs.GetInt("vc")); }

    public static void Main()
    {
        // Set before Build, so a script that reads key_hs while it wakes or starts already finds
        // 99.
        PlayerPrefs.SetInt("key_hs", 99);
        Scene.Build("Menu");
        // Scene.Set writes the private field by reflection, and no frame has run yet, so the value
        // is in place before Start.
        Scene.Set(Scene.Get<FeaturedAdUi>("Featured ad"), "firstTimeAutoLoad", true);

        Say("== Featured house-ad: shown on first load, then tapped ==");
        // Scene.Frames turns seconds into 0.02 s frames: 1.2 s gives 60 frames, 0.6 s gives 30 and
        // 0.5 s gives 25.
        Scene.Frames(1.2f);
        Say("Shown: " + FeaturedAdUi.isOpen + ", image " + Scene.Get<RawImage>("Featured image").texture.name);
        Scene.Get<FeaturedAdUi>("Featured ad").OnClickAdImage();
        Scene.Frames(0.6f);
        Say("Open after the tap: " + FeaturedAdUi.isOpen);

        Say("== Push reward in the menu ==");
        // With tapped false, the stub hands the payload to the received handler registered through
        // OneSignal's builder, as for a push arriving while the game is open; such a handler must
        // already be registered, since Deliver calls it unchecked.
        OneSignal.Deliver(new OSNotificationPayload
        {
            title = "Daily gift", body = "Here are 50 coins",
            additionalData = new Dictionary<string, object> { { "virtualCurrency", "50" } }
        }, false);
        Scene.Frames(0.5f);
        Say("Popup: " + Scene.Text("Push title") + " / " + Scene.Text("Push message"));
        Coins();
        PushNotification.Instance.HideNotification();

        Say("== A run past the best of 99 ==");
        // Raises the speed that Build set from 10 to 50 before the run.
        Scene.Get<Player>("Player").forwardSpeed = 50;
        GlobalData.isInGamePlay = true;
        string shown = "";
        // 550 frames of 0.02 s make 11 s of game time, and each frame's Update on GamePlay calls
        // ScoreManager.UpdateScore. A popup text is printed only when it differs from the last one
        // printed, so a popup that stays open appears once; shown is shared by both popups.
        for (int frame = 0; frame < 550; frame++)
        {
            Engine.Frame(0.02f);
            foreach (string popup in new[] { "Percent popup", "Record popup" })
                if (Scene.Get<GameObject>(popup).activeSelf && shown != Scene.Text(popup + " text"))
                    Say("Popup: " + (shown = Scene.Text(popup + " text")) + " at score " + ScoreManager.score);
        }
        Say("Score shown: " + Scene.Text("Play score") + ", best bar " + Scene.Get<Image>("Best bar fill").fillAmount);

        Say("== Game over ==");
        GlobalData.isInGameOver = true;
        ScoreManager.SaveLastScore();
        ScoreManager.Instance.SaveHighScore();
        ScoreManager.Instance.SetScoreToGameOverUI();
        Say(Scene.Text("Game over score") + " / " + Scene.Text("Game over best") + ", celebration " + Scene.Get<GameObject>("Celebration").activeSelf);

        Say("== Player expertise tag ==");
        PushNotificationHandler.Instance.SetPlayerExpertise(ScoreManager.highScore);
        Say("playerType: " + OneSignal.tags["playerType"]);

        Say("== Score rewards ==");
        ScoreManager.GiveCurrency();
        Coins();
        // Asked before and after SetFlagTo50 to compare the two answers.
        Say("50+ offer: " + ScoreManager.IsScored50FirstTime());
        ScoreManager.SetFlagTo50();
        Say("50+ offer again: " + ScoreManager.IsScored50FirstTime());

        Say("== Rate prompt ==");
        RateApp.CheckForReviewApp();
        Say("Popup: " + Scene.Text("Popup title") + " / " + Scene.Text("Popup message"));
        // OnClickOk calls RateApp.Rate only when the open popup's type is RATE, then hides the
        // popup.
        Notify.Instance.OnClickOk();

        Say("== Facebook login with a friend's gift waiting ==");
        // Queued in the stub's in-memory request list; FBActionHandler.GetRequests raises
        // GIFT_RECEIVE_SUCCESS for each request with this id and deletes it.
        FB.requests.Add(new AppRequest { objectId = CONSTANT.giftID });
        FBActionHandler.Instance.Login();
        Say("Connect prompt shown: " + FBActionHandler.Instance.connect.activeSelf);
        Coins();

        Say("== Facebook gift sent ==");
        FBActionHandler.Instance.SendGift();
        Coins();

        Say("== Facebook offline: challenge, then invite back online ==");
        // While offline, each stub call answers with failure, so Challenge raises
        // CHALLENGE_FAILED.
        FB.offline = true;
        FBActionHandler.Instance.Challenge();
        Say("Popup: " + Scene.Text("Popup title") + " / " + Scene.Text("Popup message"));
        Notify.Instance.OnClickClose();
        FB.offline = false;
        // Back online, the stub answers true and Invite raises INVITE_SUCCESS.
        FBActionHandler.Instance.Invite();
    }
}
