/*
 * Checks ScoreManager scoring: distance scoring only while in play, the best bar and percent
 * milestone popups measured against the stored best key_hs, and high-score saving with a
 * leaderboard report and a celebration. It also covers the one-coin currency reward and the
 * first-time check at 50 points.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreTests : SceneTest
{
    [Fact]
    public void DistanceScoreInPlayFillsTheBestBarAndPops50Percent()
    {
        PlayerPrefs.SetInt("key_hs", 99);
        GlobalData.isInGamePlay = true;
        // Eight frames of 0.125 s, one second of play, are expected to show a score of 2.
        Engine.Frame(0.125f, 8);
        Assert.Equal("2", Scene.Text("Play score"));
        Scene.Frames(24.2f);
        Assert.Equal(50, ScoreManager.score);
        // A score of 50 against a stored best of 99 is expected to fill the bar to exactly 0.5 and
        // pop a 50% popup.
        Assert.Equal(0.5f, Scene.Get<Image>("Best bar fill").fillAmount);
        Assert.True(Scene.Get<GameObject>("Percent popup").activeSelf);
        Assert.Equal("50%", Scene.Text("Percent popup text"));
    }

    [Fact]
    public void AMilestonePopsOnceAndNoScoreCountsOutsidePlay()
    {
        PlayerPrefs.SetInt("key_hs", 99);
        // Outside play, a second of frames adds no score.
        Scene.Frames(1f);
        Assert.Equal(0, ScoreManager.score);
        GlobalData.isInGamePlay = true;
        // With forwardSpeed at 0, distance adds nothing, so the meter value of 25 alone is
        // expected to set the score to 25.
        Scene.Get<Player>("Player").forwardSpeed = 0;
        ScoreManager.Instance.meter = 25;
        Scene.Frames(3f);
        Assert.Equal("25%", Scene.Text("Percent popup text"));
        // The 25% popup has already been hidden again within the 3 s.
        Assert.False(Scene.Get<GameObject>("Percent popup").activeSelf);
        // Once game over is set, even a speed of 10 adds nothing to the score of 25.
        GlobalData.isInGameOver = true;
        Scene.Get<Player>("Player").forwardSpeed = 10;
        Scene.Frames(1f);
        Assert.Equal(25, ScoreManager.score);
    }

    [Fact]
    public void GameOverSavesReportsAndCelebratesAHigherScore()
    {
        // A score of 20 against a stored best of 10 is expected to be saved, reported to the
        // leaderboard and celebrated.
        PlayerPrefs.SetInt("key_hs", 10);
        ScoreManager.score = 20;
        ScoreManager.SaveLastScore();
        ScoreManager.Instance.SaveHighScore();
        ScoreManager.Instance.SetScoreToGameOverUI();
        Assert.Equal(20, ScoreManager.highScore);
        Assert.Contains("ReportScore 20 to " + CONSTANT.LEADERBOARD_ID, console.ToString());
        Assert.True(Scene.Get<GameObject>("Celebration").activeSelf);
        Assert.Equal("Best 20", Scene.Text("Game over best"));
        Assert.Equal("Score 20", Scene.Text("Game over score"));
        Scene.Get<Text>("Play score").transform.localScale = Vector3.zero;
        ScoreManager.Instance.IncreaseScore();
        // IncreaseScore sets the play score's scale back from 0 to 1.
        Assert.Equal(1f, Scene.Get<Text>("Play score").transform.localScale.x);
    }

    [Fact]
    public void AnEqualScoreChangesNothingAndAFirstBestIsNotCelebrated()
    {
        // A score equal to the stored best is not reported.
        PlayerPrefs.SetInt("key_hs", 20);
        ScoreManager.score = 20;
        ScoreManager.Instance.SaveHighScore();
        Assert.DoesNotContain("ReportScore", console.ToString());
        PlayerPrefs.SetInt("key_hs", 0);
        // Against a stored best of 0, the 20 is saved but no celebration is shown.
        ScoreManager.Instance.SaveHighScore();
        Assert.Equal(20, ScoreManager.highScore);
        Assert.False(Scene.Get<GameObject>("Celebration").activeSelf);
    }

    [Fact]
    public void ScoreRewardsGiveACoinAndOfferThe50PlusOnce()
    {
        // A single call gives one coin.
        ScoreManager.GiveCurrency();
        Assert.Equal(1, Coins);
        ScoreManager.score = 50;
        // This stays true at 50 only until SetFlagTo50 has been called.
        Assert.True(ScoreManager.IsScored50FirstTime());
        ScoreManager.SetFlagTo50();
        Assert.False(ScoreManager.IsScored50FirstTime());
    }
}
