/*
 * These tests play runs through the harness and check scoring, game over, the first-start intro,
 * the bonus stretch, boosters, pause and restart. Game.Road() returns the current Object_Road
 * blocks, and a block with m_isControl has an active control block to one side that needs a
 * matching tap. PlayWell and PlayUntilOver advance a run with and without scoring play, and
 * StartRun begins one directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RPG;
using Xunit;

public class RunTests
{
    static GameObject Character()
    {
        // Finds the spawned character by its clone name. Single throws if there are none or
        // several, so the restart test also proves exactly one exists.
        return Engine.Roots.Single(r => r.name == "CHAR_01(Clone)");
    }

    [Fact]
    public void AligningBlocksScoresAndAMissedBlockEndsTheRun()
    {
        Game.Start();
        Game.StartRun(7);
        Assert.True(Game.UI.m_Game.gameObject.activeSelf);
        Object_Road ahead = Game.Road().First(r => r.m_isControl);
        // The side is "right" when the active control block's x is greater than the road block's
        // x, and "left" otherwise.
        string side = ahead.m_ControlBlock.First(b => b.activeSelf).transform.position.x > ahead.GetPosition().x ? "right" : "left";
        Assert.Matches("\nRoad\n(  \\d+.*\n)*  " + ahead.m_Index + " control " + side + "\n", Game.Show());

        Game.PlayWell(12);
        Assert.True(Game.UI.m_Game.gameObject.activeSelf);
        int score = Game.UI.m_Game.m_ControlCount;
        Assert.True(score > 3);
        Assert.Equal(score.ToString(), Game.UI.m_Game.m_BlockCountText.text);
        Assert.Equal(score, Game.User.m_AccureScore);
        // While scrolling, the road keeps exactly RoadCount blocks.
        Assert.Equal(Game.Data.m_GameData.RoadCount, Game.Road().Count);

        Game.PlayUntilOver();
        Assert.False(Game.UI.m_Game.gameObject.activeSelf);
        Assert.Equal(score.ToString(), Game.UI.m_GameOver.m_Score.text);
    }

    [Fact]
    public void TheFirstStartPlaysTheIntroThenARunThatEndsWithoutTaps()
    {
        Game.Start();
        // A fixed seed makes the run after the intro repeatable.
        UnityEngine.Random.InitState(6);
        Game.Run("click UI_Main GameStartClick", "click UI_Intro Intro1Click", "click UI_Intro Intro2Click");
        string shown = Game.Show();
        Assert.StartsWith("UI_Game\n", shown);
        Assert.Contains("m_TouchToStart1", shown);
        Assert.Contains("m_GoldText: 0\n  m_BlockCountText: 0", shown);
        Assert.Equal(1, Game.User.m_PlayCount);

        Game.Run("tap left");
        Assert.DoesNotContain("m_TouchToStart1", Game.Show());
        // With no further taps, ten seconds ends the run with a score of 0.
        Game.Run("wait 10");
        Assert.StartsWith("UI_GameOver\n  m_Score: 0\n", Game.Show());

        // The second start skips the intro and goes straight into a run.
        Game.Run("click UI_GameOver GoMain", "click UI_Main GameStartClick");
        Assert.StartsWith("UI_Game\n", Game.Show());
    }

    [Fact]
    public void ACoinAndTheFiveLettersStartABonusStretch()
    {
        Game.Start();
        Game.StartRun(5);
        List<Object_Road> normal = Game.Road().Where(r => r.m_Index >= 1 && !r.m_isControl).Take(6).ToList();
        string[] names = { "coin", "b", "o", "n", "u", "s" };
        // A coin and then the letters b, o, n, u, s go on six non-control blocks in road order.
        for (int i = 0; i < 6; i++) Game.PutItem(normal[i], names[i]);

        UI_Game game = Game.UI.m_Game;
        // Advances in 0.1-second steps, at most 200 of them, until the bonus group appears.
        for (int i = 0; i < 200 && !game.m_BonusGroup.activeSelf; i++) Game.PlayWell(0.1f);
        Assert.True(game.m_BonusGroup.activeSelf);
        // Both the run counter and the wallet show 2 coins gained, taking the wallet from 1000 to
        // 1002.
        Assert.Equal("2", game.m_GoldText.text);
        Assert.Equal(1002, Game.User.m_Gold);
        Assert.Equal(2, Game.User.m_GetGold);
        Assert.True(game.m_Bonus_bt.gameObject.activeSelf && game.m_Bonus_st.gameObject.activeSelf);
        Assert.False(game.m_Bonus_of.gameObject.activeSelf);

        List<Object_Road> road = Game.Road();
        int last = road.FindIndex(r => r.m_FeverLastTarget);
        Assert.True(last > 0);
        // No block up to the bonus end marker needs a tap.
        Assert.DoesNotContain(road.Take(last + 1), r => r.m_isControl);

        int score = game.m_ControlCount;
        // Waits up to 10 seconds without tapping. The score stays unchanged, so bonus blocks add
        // nothing.
        for (int i = 0; i < 100 && game.m_BonusGroup.activeSelf; i++) Game.Run("wait 0.1");
        Assert.True(game.gameObject.activeSelf);
        Assert.False(game.m_BonusGroup.activeSelf);
        Assert.True(game.m_Bonus_bf.gameObject.activeSelf);
        Assert.False(game.m_Bonus_bt.gameObject.activeSelf);
        Assert.Equal(score, game.m_ControlCount);
    }

    // Control blocks among the first count blocks after the start.
    static List<Object_Road> ControlBlocks(int count)
    {
        return Game.Road().Where(r => r.m_Index >= 1 && r.m_Index <= count && r.m_isControl).ToList();
    }

    [Fact]
    public void BoostersCarryOverBlocksAndAreUsedUp()
    {
        GameData data = null;
        // The same check runs for each booster. data is kept for the ladder part after the loop.
        foreach (string booster in new[] { "Wing", "Rocket" })
        {
            Game.Start();
            data = Game.Data.m_GameData;
            // Both counts are set to 1, so the check at 278 shows that only the selected booster
            // is spent.
            Game.User.m_WingCount = Game.User.m_RocketCount = 1;
            Game.Run("click UI_Main " + booster + "Click");
            Assert.Contains("m_" + booster + "CountText: x0", Game.Show());
            Game.StartRun(1);
            int blocks = booster == "Wing" ? data.WingBlock : data.RocketBlock;
            List<Object_Road> controls = ControlBlocks(blocks);
            Assert.NotEmpty(controls);
            Assert.Equal(0, booster == "Wing" ? Game.User.m_WingCount : Game.User.m_RocketCount);
            Assert.Equal(1, Game.User.m_AccureItemUse);
            // Once the run has started, the use flags and the selection images are cleared.
            Assert.False(GameManager.GetInstance.m_WingUse || GameManager.GetInstance.m_RocketUse);
            Assert.False(Game.UI.m_Main.m_SelectWingImg.gameObject.activeSelf || Game.UI.m_Main.m_SelectRocketImg.gameObject.activeSelf);

            // This waits the time needed to cover the booster's blocks, less 0.2 s: with 10 blocks
            // at Speed 5 it is 1.8 s. The run must still be alive with a score of 0, though no
            // taps were made.
            Game.Run("wait " + (blocks / data.Speed - 0.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.True(Game.UI.m_Game.gameObject.activeSelf);
            Assert.Equal(0, Game.UI.m_Game.m_ControlCount);
            Game.PlayUntilOver();
        }

        Game.Start();
        // With two ladders and one used per run, the count drops to 1.
        Game.User.m_LadderCount = 2;
        Game.Run("click UI_Main LadderClick");
        Game.StartRun(1);
        Assert.Equal(1, Game.User.m_LadderCount);
        List<Object_Road> first = ControlBlocks(data.RoadCount);
        Assert.True(first.Count >= 2);
        // This is the time to pass just beyond the first control block: with index 4 and Speed 5
        // it is 0.84 s. The ladder removes that block's control and shows its ladder object.
        float reach = (first[0].m_Index + 0.2f) / data.Speed;
        Game.Run("wait " + reach.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.True(Game.UI.m_Game.gameObject.activeSelf);
        Assert.False(first[0].m_isControl);
        Assert.True(first[0].m_LadderObj.activeSelf);
        // The wait then reaches the second control block with no tap, so the ladder covers only
        // one block and the run ends.
        reach = (first[1].m_Index - first[0].m_Index) / data.Speed;
        Game.Run("wait " + reach.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.True(Game.UI.m_GameOver.gameObject.activeSelf);
    }

    [Fact]
    public void PauseStopsTheRunAndHomeLeavesIt()
    {
        Game.Start();
        Game.StartRun(2);
        Game.Run("wait 0.3", "click UI_Game Pause");
        Assert.Contains("UI_Pause\n", Game.Show());
        // The position is taken while paused. A 5-second wait and a tap must not move the
        // character.
        Vector3 at = Character().transform.position;
        Game.Run("wait 5", "tap right");
        Assert.True(Game.UI.m_Game.gameObject.activeSelf);
        Assert.True(at == Character().transform.position);

        Game.Run("click UI_Pause ResumeClick", "wait 0.2");
        Assert.False(at == Character().transform.position);
        Assert.DoesNotContain("UI_Pause\n", Game.Show());

        Game.User.GoldCountUp();
        Game.UI.m_Game.m_GetGold = 2;
        // After these gold changes, going home must still leave m_Gold at 1000, empty the road and
        // leave Time.timeScale at 1.
        Game.Run("click UI_Game Pause", "click UI_Pause HomeClick", "wait 0.1");
        Assert.StartsWith("UI_Main\n", Game.Show());
        Assert.Equal(1000, Game.User.m_Gold);
        Assert.Empty(Game.Road());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ARestartBeginsClean()
    {
        Game.Start();
        Game.StartRun(4);
        Game.PlayWell(3);
        Game.PlayUntilOver();
        int plays = Game.User.m_PlayCount;

        // The restart resets both counters and rebuilds the road from index 0, and the play count
        // rises by one.
        Game.Run("click UI_GameOver GameRestart", "wait 0.1");
        Assert.Contains("m_GoldText: 0\n  m_BlockCountText: 0", Game.Show());
        Assert.Contains("m_TouchToStart1", Game.Show());
        Assert.False(Game.UI.m_GameOver.gameObject.activeSelf);
        Assert.Equal(plays + 1, Game.User.m_PlayCount);
        Assert.Equal(Game.Data.m_GameData.RoadCount, Game.Road().Count);
        Assert.Equal(0, Game.Road()[0].m_Index);
        Assert.NotNull(Character());
        Game.Run("tap left", "wait 0.5");
        Assert.True(Game.UI.m_Game.gameObject.activeSelf);
    }
}
