/*
 * These tests drive the option screen through the Game harness and check that the sound switches
 * and the info boards take effect at once and survive a reload. Game.Run plays scripted clicks and
 * waits, Game.Show returns a text listing of the visible UI, and Game.Capture returns the lines
 * printed for platform calls. Restart and Start(Game.DataPath) reload the game, so any assertion
 * made after them checks saved state rather than state held in memory.
 */
using Xunit;

public class OptionTests
{
    [Fact]
    public void OptionsAreSavedAndKeepTheSoundOff()
    {
        Game.Start();
        Assert.True(RPGSoundManager.Instance.m_BgmSource.isPlaying);
        Game.Run("click UI_Main OptionClick", "click UI_Option BGMOnOffClick", "click UI_Option SEOnOffClick");
        string shown = Game.Show();
        Assert.Contains("m_BgmOffImg", shown);
        Assert.Contains("m_SeOffImg", shown);
        Assert.DoesNotContain("m_BgmOnImg", shown);
        // Turning the BGM option off stops the background source straight away, not only its icon.
        Assert.False(RPGSoundManager.Instance.m_BgmSource.isPlaying);

        // After the reload, both flags read false and the music stays off, so the click handlers
        // saved the options.
        Game.Restart();
        Assert.False(Game.Data.m_isBgm);
        Assert.False(Game.Data.m_IsSound);
        Assert.False(RPGSoundManager.Instance.m_BgmSource.isPlaying);
        Game.Run("click UI_Main OptionClick");
        Assert.Contains("m_BgmOffImg", Game.Show());
        // With UI sound saved as off, the option click itself must leave the UI source silent.
        Assert.False(RPGSoundManager.Instance.m_UISource.isPlaying);

        // Switching BGM back on restarts the music without waiting for a scene change.
        Game.Run("click UI_Option BGMOnOffClick");
        Assert.True(RPGSoundManager.Instance.m_BgmSource.isPlaying);
        Assert.Contains("m_BgmOnImg", Game.Show());
    }

    [Fact]
    public void TheSoundManagerIsSilentWhileAnOptionIsOff()
    {
        Game.Start();
        RPGSoundManager sound = RPGSoundManager.Instance;
        sound.PlayUISound(2);
        Assert.True(sound.m_UISource.isPlaying);
        // The clip on the source must be the very object at m_UIClips[2], so the index picks the
        // clip directly.
        Assert.Same(sound.m_UIClips[2], sound.m_UISource.clip);

        Game.Data.m_IsSound = false;
        // Saving with sound off must also stop a UI clip that is already playing, and later
        // PlayUISound calls stay silent.
        Game.Data.SaveOption();
        Assert.False(sound.m_UISource.isPlaying);
        sound.PlayUISound(1);
        Assert.False(sound.m_UISource.isPlaying);

        Game.Data.m_isBgm = false;
        Game.Data.SaveOption();
        sound.PlayBgm(RPGSoundManager.eSoundBGM.GameOver);
        Assert.False(sound.m_BgmSource.isPlaying);
    }

    [Fact]
    public void TheBoardShowsOnePanelAndMyInfo()
    {
        Game.Start();
        Game.StartRun(3);
        Game.PlayUntilOver();
        Game.Run("click UI_GameOver GoMain", "wait 2", "quit");
        Game.Start(Game.DataPath);
        Game.Run("click UI_Main OptionClick", "click UI_Option MyInfoClick");
        string shown = Game.Show();
        // After one finished run, the start day is today in yyyy-MM-dd format and the play count
        // is 1.
        Assert.Contains("m_StartDayText: " + System.DateTime.Now.ToString("yyyy-MM-dd"), shown);
        Assert.Contains("m_PlayGameText: 1", shown);
        Assert.Contains("m_BestScoreText: " + Game.User.m_BestScore, shown);
        Assert.Contains("m_MyInfoTextImage", shown);
        Assert.Equal("60", UnityEngine.PlayerPrefs.GetString("time"));

        // The stored "time" string and m_PlayTime must both read 161 after a further 100-second
        // wait and quit, so quitting writes the accumulated total.
        Game.Run("wait 100", "quit");
        Assert.Equal("161", UnityEngine.PlayerPrefs.GetString("time"));
        Assert.Equal(161, Game.User.m_PlayTime);

        Game.Start(Game.DataPath);
        Game.Run("click UI_Main OptionClick", "click UI_Option MyInfoClick", "click UI_Board Close", "click UI_Option PersonalDataClick");
        shown = Game.Show();
        // After closing the info board, the term board lists its exit button, image and object in
        // order, and none of the info panel remains.
        Assert.Contains("UI_Board\n  m_ExitBtn\n  m_TermTextImage\n  m_TermObj\n", shown);
        Assert.DoesNotContain("m_MyInfoTextImage", shown);
    }

    [Fact]
    public void StorePageAddressAndLeaderboardArePrinted()
    {
        Game.Start();
        // Opening game over with 12 gives the leaderboard report a score to send, which the regex
        // below looks for.
        Game.UI.m_GameOver.Open(12, 0);
        string printed = Game.Capture("click UI_Main OptionClick", "click UI_Option ReviewClick", "click UI_Option OpenDaltarix", "click UI_Main MenuClick Rank", "click UI_Option HelpClick");
        Assert.Contains("[activity] android.intent.action.VIEW market://details?id=com.example.roadrun", printed);
        Assert.Contains("[url] http://www.studio.example", printed);
        Assert.Matches(@"\[leaderboard\] leaderboard_best_score: .*\b12\b", printed);
        // HelpClick opens the intro at its first page. Stepping through both pages closes it
        // without starting a run.
        Assert.Contains("UI_Intro\n  m_Intro1", Game.Show());
        Game.Run("click UI_Intro Intro1Click", "click UI_Intro Intro2Click");
        Assert.DoesNotContain("UI_Intro", Game.Show());
        Assert.DoesNotContain("UI_Game\n", Game.Show());
    }
}
