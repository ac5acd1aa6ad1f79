/*
 * These tests check the quest list behind the Clear menu: which quests it shows, their progress
 * text, paying out rewards and opening follow-up quests. Quest state is held in
 * Game.Data.m_QuestDataList, where each entry moves through PROGRESS, CLEAR and GETREWARD, and
 * NeedQuest "NONE" marks the first quest of each chain.
 */
using System.Linq;
using Xunit;

public class QuestTests
{
    [Fact]
    public void TheListShowsOpenQuestsWithTheirProgress()
    {
        Game.Start();
        // The collected-coin counter feeds the coin quest directly and shows as "4 / 10".
        Game.User.m_GetGold = 4;
        Game.Run("click UI_Main MenuClick Clear");
        Assert.Equal(5, Game.Active<ClearPrefab>().Count);
        string shown = Game.Show();
        Assert.Contains("m_NameText: 한 게임 5점\n      m_DescText: 0 / 5\n      m_CoinValueText: 100", shown);
        Assert.Contains("m_NameText: 코인 10개 획득\n      m_DescText: 4 / 10", shown);
        // A later quest in a chain stays hidden until the quest before it has been rewarded.
        Assert.DoesNotContain("한 게임 15점", shown);
        Assert.Contains("m_NormalBgImg", shown);
    }

    [Fact]
    public void ClaimingAClearedQuestPaysOnceAndOpensItsSuccessor()
    {
        Game.Start();
        Game.StartRun(3);
        Game.PlayUntilOver();
        Game.Run("click UI_GameOver GoMain", "click UI_Main MenuClick Clear");
        long gold = Game.User.m_Gold;

        // Entry #0 pays nothing, so gold is unchanged; only a cleared entry pays.
        Game.Run("click ClearPrefab#0 Click");
        Assert.Equal(gold, Game.User.m_Gold);

        Assert.Contains("m_NameText: 게임 오버 1번\n      m_DescText: 1 / 1", Game.Show());
        // The one-game-over quest reads 1 / 1 after one run, and claiming it adds 50 gold, shows
        // an X50 popup and updates the N0-formatted total.
        Game.Run("click ClearPrefab#4 Click");
        Assert.Equal(gold + 50, Game.User.m_Gold);
        Assert.Contains("UI_Coin\n  m_CoinText: X50", Game.Show());
        Assert.Contains("m_GoldText: X  " + (gold + 50).ToString("N0"), Game.Show());
        // The rewarded quest is item 5 in the data list but was entry #4 on screen, so display
        // order is not list order.
        Assert.Equal(EnumKind.QuestClearType.GETREWARD, Game.Data.m_QuestDataList[5].ClearType);
        // The follow-up quest replaces it and keeps the count already reached, reading 1 / 5.
        Assert.Contains("m_NameText: 게임 오버 5번\n      m_DescText: 1 / 5", Game.Show());
        Assert.DoesNotContain("게임 오버 1번", Game.Show());
        Game.Run("wait 1.5");
        Assert.DoesNotContain("UI_Coin", Game.Show());

        // Both the reward state and the gold survive the reload, so the reward is paid only once.
        Game.Restart();
        Assert.Equal(EnumKind.QuestClearType.GETREWARD, Game.Data.m_QuestDataList[5].ClearType);
        Assert.Equal(gold + 50, Game.User.m_Gold);
    }

    [Fact]
    public void EachQuestTypeClearsOnItsOwnValue()
    {
        Game.Start();
        UserData user = Game.User;
        // Every value sits one below its threshold. Best score 100 is high, yet the score quest
        // stays in progress because it reads m_beforeScore (4 < 5).
        user.m_BestScore = 100;
        user.m_beforeScore = 4;
        user.m_AccureScore = 29;
        user.m_GetGold = 9;
        user.m_AccureItemUse = 0;
        user.m_GameOverCount = 0;
        Game.Run("click UI_Main MenuClick Clear", "click UI_Clear Close");
        Assert.All(Game.Data.m_QuestDataList.Where(q => q.NeedQuest == "NONE"), q => Assert.Equal(EnumKind.QuestClearType.PROGRESS, q.ClearType));

        // Raising each value exactly to its threshold clears all first quests, so reaching the
        // target counts as done.
        user.m_beforeScore = 5;
        user.m_AccureScore = 30;
        user.m_GetGold = 10;
        user.m_AccureItemUse = 1;
        user.m_GameOverCount = 1;
        Game.Run("click UI_Main MenuClick Clear");
        Assert.All(Game.Data.m_QuestDataList.Where(q => q.NeedQuest == "NONE"), q => Assert.Equal(EnumKind.QuestClearType.CLEAR, q.ClearType));
        Assert.Contains("m_DescText: 30 / 30", Game.Show());
        Assert.Contains("m_SuccessBGImg", Game.Show());
    }
}
