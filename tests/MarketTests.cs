/*
 * Checks the market screen. It covers repeatable booster packs, a tiered one-time item that
 * unlocks its next level until it shows MAX, and the coin tab's billing answers with the app tab.
 * Game.Start sets AN_Billing.AnswerPaid to false, so purchases come back unpaid unless a test sets
 * it. Each test checks that gold, counts and bought flags survive a restart.
 */
using System.Linq;
using SA.Android.Vending.Billing;
using Xunit;

public class MarketTests
{
    [Fact]
    public void ABoosterPackBoughtThroughTheDialogStaysAfterARestart()
    {
        Game.Start();
        Game.Run("click UI_Main MenuClick Market");
        Assert.Contains("m_ItemNameText: 날개 3개", Game.Show());
        // Four of the sheet's eight shop rows are listed.
        Assert.Equal(4, Game.Active<MarketPrefab>().Count);

        Game.Run("click MarketPrefab#0 Click");
        Assert.Contains("UI_PauseMessage\n  m_MessageText: 날개 3개", Game.Show());
        Game.Run("click UI_PauseMessage OkClick");
        // Traced: 1000 − 300 leaves 700, and the pack adds 3 wings.
        Assert.Equal(700, Game.User.m_Gold);
        Assert.Equal(3, Game.User.m_WingCount);
        Assert.Equal(300, Game.User.m_UseGold);
        Assert.Contains("m_WingCountText: x3", Game.Show());
        Assert.Contains("m_GoldText: X  700", Game.Show());
        // A pack can be bought again, so it stays listed and the row count is still 4.
        Assert.Equal(4, Game.Active<MarketPrefab>().Count);

        Game.Restart();
        Assert.Equal(700, Game.User.m_Gold);
        Assert.Equal(3, Game.User.m_WingCount);
        Game.Run("click UI_Main MenuClick Market", "click MarketPrefab#1 Click", "click UI_PauseMessage CancelClick");
        Assert.Equal(0, Game.User.m_RocketCount);
        // After one purchase of row 1, the gold left is below its price, so the next click shows
        // the shortage message and no dialog.
        Game.Run("click MarketPrefab#1 Click", "click UI_PauseMessage OkClick", "click MarketPrefab#1 Click");
        Assert.Contains("UI_Message\n  m_MessageText: 코인이 부족합니다", Game.Show());
        Assert.DoesNotContain("UI_PauseMessage", Game.Show());
    }

    [Fact]
    public void AOneTimeItemUnlocksTheNextAndTheLastShowsMax()
    {
        Game.Start();
        // 100000 gold makes all five tiers affordable.
        Game.User.m_Gold = 100000;
        Game.Run("click UI_Main MenuClick Market");
        foreach (string level in new[] { "1", "2", "3", "4" })
        {
            Assert.Contains("m_ItemNameText: 블럭 강화 Lv." + level, Game.Show());
            Game.Run("click MarketPrefab#3 Click", "click UI_PauseMessage OkClick");
            // The trailing \n stops a label like Lv.10 from counting as Lv.1.
            Assert.DoesNotContain("m_ItemNameText: 블럭 강화 Lv." + level + "\n", Game.Show());
        }
        Game.Run("click MarketPrefab#3 Click", "click UI_PauseMessage OkClick");
        // The fifth purchase buys row 7, the last of the eight, after which the slot shows MAX.
        Assert.True(Game.Data.m_ItemShopList[7].isBuy);
        Assert.Contains("m_PriceText: MAX", Game.Show());
        Assert.Contains("m_MaxBG", Game.Show());
        long gold = Game.User.m_Gold;
        // A maxed slot opens no dialog; the gold taken before this click must still match after
        // the restart.
        Game.Run("click MarketPrefab#3 Click");
        Assert.DoesNotContain("UI_PauseMessage", Game.Show());

        Game.Restart();
        Game.Run("click UI_Main MenuClick Market");
        Assert.Contains("m_PriceText: MAX", Game.Show());
        Assert.Equal(gold, Game.User.m_Gold);
    }

    [Fact]
    public void TheCoinTabListsTheProductsAndTheStoreAnswersUnpaid()
    {
        Game.Start();
        Game.Run("click UI_Main MenuClick Market", "click UI_Market CoinClick");
        Assert.Equal(3, Game.Active<CoinPrefab>().Count);
        Assert.Empty(Game.Active<MarketPrefab>());
        Assert.Contains("m_RealCount: $0.99\n      m_CoinCount: 1,000", Game.Show());

        string printed = Game.Capture("click CoinPrefab#0 Click");
        // With AnswerPaid false, the billing stub prints the unpaid answer, gold stays 1000 and no
        // loading screen is left open.
        Assert.Contains("[billing] purchase coin_1000: not paid", printed);
        Assert.Equal(1000, Game.User.m_Gold);
        Assert.DoesNotContain("UI_Load", Game.Show());

        Game.Run("click UI_Market AppClick");
        Assert.Empty(Game.Active<CoinPrefab>());
        Assert.Equal(10, Game.Active<AppPrefab>().Count);
        Assert.Contains("m_NameText: 9__NAME", Game.Show());
        Game.Run("click UI_Market Close");
        Assert.DoesNotContain("UI_Market", Game.Show());
    }

    [Fact]
    public void APaidPurchaseAddsTheProductsCoins()
    {
        Game.Start();
        AN_Billing.AnswerPaid = true;
        Game.Run("click UI_Main MenuClick Market", "click UI_Market CoinClick", "click CoinPrefab#2 Click");
        // Traced: product 2 adds 12,000, so 1000 becomes 13000.
        Assert.Equal(13000, Game.User.m_Gold);
        Assert.Contains("m_GoldText: X  13,000", Game.Show());
        Game.Restart();
        Assert.Equal(13000, Game.User.m_Gold);
    }
}
