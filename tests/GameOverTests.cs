/*
 * Plays whole runs and checks the game-over screen: a new best score with its marks and
 * leaderboard printout, a later lower score without them, and the counters that last across a
 * restart. It also checks that the video button follows a seeded draw, and that going home drops
 * the run's coins unless the video reward was taken. Runs are driven through the Game helpers,
 * with Random seeded for each run so the road repeats.
 */
using System.Linq;
using Xunit;

public class GameOverTests
{
    [Fact]
    public void ANewBestShowsTheHighScoreAndALowerScoreDoesNot()
    {
        Game.Start();
        // PlayWell aligns control blocks for up to 6 seconds (60 steps of 0.1); PlayUntilOver then
        // waits at most 30 seconds (60 × 0.5) and fails if the game-over screen is not open.
        Game.StartRun(9);
        Game.PlayWell(6);
        Game.PlayUntilOver();
        int best = int.Parse(Game.UI.m_GameOver.m_Score.text);
        Assert.True(best > 0);
        Assert.Equal(best, Game.User.m_BestScore);
        Assert.Contains("m_BestScore: " + best, Game.Show());
        Assert.Contains("m_HighScoreImg", Game.Show());
        Assert.Contains("m_HighScoreEffect", Game.Show());
        // Capture redirects the console while the click runs, so the printed leaderboard line can
        // be matched; the \b marks stop a best of 12 matching 120.
        Assert.Matches(@"leaderboard_best_score: .*\b" + best + @"\b", Game.Capture("click AndroidManager ShowLeaderBoard"));

        // This run gets no aligning, so it is expected to end sooner with a lower score.
        Game.Run("click UI_GameOver GameRestart", "tap left");
        Game.PlayUntilOver();
        Assert.True(int.Parse(Game.UI.m_GameOver.m_Score.text) < best);
        Assert.Contains("m_BestScore: " + best, Game.Show());
        Assert.DoesNotContain("m_HighScoreImg", Game.Show());

        Game.Restart();
        Assert.Equal(best, Game.User.m_BestScore);
        // Both runs count in play and game-over totals, and those survive the restart.
        Assert.Equal(2, Game.User.m_PlayCount);
        Assert.Equal(2, Game.User.m_GameOverCount);
    }

    [Fact]
    public void TheVideoButtonFollowsEachDraw()
    {
        Game.Start();
        int shown = 0;
        for (int seed = 0; seed < 16; seed++)
        {
            UnityEngine.Random.InitState(seed);
            // The stub's InitState builds a new System.Random(seed), so this mirrors the game's
            // draw only if that draw is the first random call after seeding; 41 of the 101 values
            // (0..40) show the button.
            bool popup = new System.Random(seed).Next(0, 101) <= 40;
            Game.UI.m_GameOver.Open(0, 0);
            Game.Run("wait 2");
            Assert.Equal(popup, Game.UI.m_GameOver.m_VideoBtn.gameObject.activeSelf);
            if (popup) shown++;
            Game.Run("click UI_GameOver Close");
        }
        // At least one seed shows and one hides the button, so both branches run.
        Assert.InRange(shown, 1, 15);
    }

    static void RunWithACoin(int seed)
    {
        UnityEngine.Random.InitState(seed);
        Game.Run("click UI_Main GameStartClick", "tap left");
        // The coin goes on the first plain block past the start, so the run picks it up before it
        // ends; gold goes from 1000 to 1002.
        Game.PutItem(Game.Road().First(r => r.m_Index >= 1 && !r.m_isControl), "coin");
        Game.PlayUntilOver();
        Assert.Equal(1002, Game.User.m_Gold);
    }

    [Fact]
    public void HomeGivesTheRunsCoinsBackUnlessTheVideoWasWatched()
    {
        Game.Start();
        UnityEngine.PlayerPrefs.SetInt("Intro", 1);
        Game.Run("click UI_Main Start");
        RunWithACoin(1);
        // Going home without the video shows 1,000 again, though the run left m_Gold at 1002.
        Game.Run("click UI_GameOver GoMain");
        Assert.StartsWith("UI_Main\n", Game.Show());
        Assert.Contains("m_GoldText: X  1,000", Game.Show());

        RunWithACoin(2);
        Game.Run("click UI_GameOver ShowVideo");
        Assert.Contains("UI_PopupMessage\n  m_TitleText: 보상 받기\n  m_MessageText: 영상을 보면 2 코인을 가질 수 있습니다", Game.Show());
        Game.Run("click UI_PopupMessage CancelClick");
        // Cancelling the popup plays no ad, so Watch stays false.
        Assert.False(AdsManager.Instance.Watch);

        Game.Run("click UI_GameOver ShowVideo", "click UI_PopupMessage OkClick", "wait 1");
        Assert.True(AdsManager.Instance.Watch);
        Assert.Contains("m_TextAfterAd", Game.Show());
        // After the ad is watched, the result shows the 1002 total, and home then keeps it.
        Assert.Contains("m_VideoResultText: X1002", Game.Show());
        Game.Run("click UI_GameOver GoMain");
        Assert.Contains("m_GoldText: X  1,002", Game.Show());
        // Going home clears Watch, so the next run's game-over screen shows no after-ad text.
        Assert.False(AdsManager.Instance.Watch);
        Game.Run("click UI_Main GameStartClick", "tap left");
        Game.PlayUntilOver();
        Assert.DoesNotContain("m_TextAfterAd", Game.Show());

        Game.Restart();
        Assert.Equal(1002, Game.User.m_Gold);
    }
}
