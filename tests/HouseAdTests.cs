/*
 * Tests the featured house ad, FeaturedAdUi and HouseAd, and the rate prompt, RateApp. They cover
 * the timing of the fade in and out, the list load with its fallback to a bundled ad, and which
 * games-played counts get an ad. Time is advanced with Scene.Frames, and results are read from the
 * ad image, the static isOpen and isReady flags, and the captured console.
 */
using Notification;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HouseAdTests : SceneTest
{
    static FeaturedAdUi Ui { get { return Scene.Get<FeaturedAdUi>("Featured ad"); } }
    static RawImage Image { get { return Scene.Get<RawImage>("Featured image"); } }

    /// <summary>
    /// Waits 1.2 s so the fade-in can finish and records isOpen. It then closes the ad and waits
    /// 0.6 s for the fade-out, so the next call starts from a closed ad.
    /// </summary>
    static bool Shows(int gamesPlayed)
    {
        FeaturedAdUi.Show(gamesPlayed);
        Scene.Frames(1.2f);
        bool shown = FeaturedAdUi.isOpen;
        FeaturedAdUi.Close();
        Scene.Frames(0.6f);
        return shown;
    }

    [Fact]
    public void APreloadedAdFadesInAndATapOpensItsLinkAndFadesOut()
    {
        // Points jsonUrl at a missing file, so the list fails to load and the bundled ad is
        // served.
        Scene.Set(Scene.Get<HouseAd>("House ad"), "jsonUrl", "file://none.json");
        bool closed = false;
        Ui.OnCloseFeaturedUi += ad => closed = true;
        Scene.Frames(0.1f);
        FeaturedAdUi.Show(0, false);
        Scene.Frames(0.4f);
        // The ad is not open at 0.4 s after Show but is open by 0.75 s. At that point its alpha is
        // still mid-fade, and it reaches full alpha by 1.25 s.
        Assert.False(FeaturedAdUi.isOpen);
        Scene.Frames(0.35f);
        Assert.True(FeaturedAdUi.isOpen);
        Assert.InRange(Image.color.a, 0.1f, 0.9f);
        Scene.Frames(0.5f);
        Assert.Equal(1f, Image.color.a);
        Assert.Equal("bundled.png", Image.texture.name);
        // A tap opens the bundled ad's store link, and within 0.6 s the ad has faded out and
        // raised OnCloseFeaturedUi.
        Ui.OnClickAdImage();
        Assert.Contains("OpenURL market://details?id=com.example.bundled", console.ToString());
        Scene.Frames(0.6f);
        Assert.False(FeaturedAdUi.isOpen);
        Assert.True(closed);
        // A close during the fade-in still fades the ad out.
        FeaturedAdUi.Show(0, false);
        // Close is called at 0.75 s, before the image reaches full alpha.
        Scene.Frames(0.75f);
        FeaturedAdUi.Close();
        Scene.Frames(0.6f);
        Assert.False(FeaturedAdUi.isOpen);
    }

    [Fact]
    public void TheLoadedListServesEveryFrequencyGamesOnly()
    {
        // After 0.2 s the list has loaded with a single ad.
        Scene.Frames(0.2f);
        Assert.True(HouseAd.isReady);
        Assert.Single(HouseAd.allPerfectFeaturedAd);
        // Counts 0 and 3 are shown, 2 is refused, and a second call at 3 is refused too.
        Assert.True(Shows(0));
        Assert.Equal("blank.png", Image.texture.name);
        Assert.False(Shows(2));
        Assert.True(Shows(3));
        Assert.False(Shows(3));
        // A frequency of 0 refuses even a count of 0.
        Scene.Set(Ui, "frequency", 0);
        Assert.False(Shows(0));
    }

    [Fact]
    public void AutoLoadShowsAPreloadedAdWhenTheListFails()
    {
        Scene.Set(Scene.Get<HouseAd>("House ad"), "jsonUrl", "file://none.json");
        // With firstTimeAutoLoad on and the list failing, the bundled ad opens within 0.7 s
        // without any Show call.
        Scene.Set(Ui, "firstTimeAutoLoad", true);
        Scene.Frames(0.7f);
        Assert.True(FeaturedAdUi.isOpen);
        Assert.Equal("bundled.png", Image.texture.name);
    }

    [Fact]
    public void AnEarlyTapDoesNothingAndCloseWithoutTransitionHidesAtOnce()
    {
        Scene.Set(Ui, "closeTransition", false);
        Scene.Frames(0.1f);
        FeaturedAdUi.Show(0, false);
        // The tap comes at 0.7 s, earlier than the 0.75 s at which the other test finds the ad
        // open, and it must not open a URL.
        Scene.Frames(0.7f);
        Ui.OnClickAdImage();
        Assert.DoesNotContain("OpenURL", console.ToString());
        // With closeTransition off, Close hides the parent at once, with no frames in between.
        FeaturedAdUi.Close();
        Assert.False(Scene.Get<GameObject>("Featured parent").activeSelf);
    }

    [Fact]
    public void TheRatePromptOpensOnceAndItsOkOpensTheStore()
    {
        RateApp.CheckForReviewApp();
        Assert.True(Scene.Get<GameObject>("Popup").activeSelf);
        Assert.Equal(Messages.rate, Scene.Text("Popup title"));
        Assert.Equal(Messages.if_you_like_this_game, Scene.Text("Popup message"));
        Notify.Instance.OnClickOk();
        Assert.Contains("OpenURL " + CONSTANT.RATE_URL, console.ToString());
        // After OK is pressed, a second check leaves the popup closed.
        RateApp.CheckForReviewApp();
        Assert.False(Scene.Get<GameObject>("Popup").activeSelf);
    }
}
