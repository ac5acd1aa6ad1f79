/*
 * Tests of the data manager. Each test first calls Game.Start, which gives a fresh data folder and
 * a new data manager, so no earlier test's saves leak in. Restart reopens the same folder, so rows
 * read back there come from saved prefs merged with the sheets. The random-picker test seeds
 * Random and compares the share of 20000 draws with the share of the draw range each rule gives a
 * result, within 0.02.
 */
using System.Collections.Generic;
using System.Linq;
using RPG;
using Xunit;

public class DataTests
{
    [Fact]
    public void TheNineSheetsLoadIntoEveryList()
    {
        Game.Start();
        DataManager data = Game.Data;
        // These counts and the starting gold of 1000 hold only for a new data folder, which Start
        // without a path always creates.
        Assert.Equal(50f, data.m_GameData.ControlDirectionalPercent);
        Assert.Equal(3, data.m_PatternList.Count);
        Assert.Equal(6, data.m_ItemList.Count);
        Assert.Equal(8, data.m_ItemShopList.Count);
        Assert.Equal(7, data.m_QuestDataList.Count);
        Assert.Equal(4, data.m_CharDataList.Count);
        Assert.Equal(3, data.m_InAppDataList.Count);
        Assert.Equal(2, data.m_AdverDataList.Count);
        // Equal compares as object here, so the index value must be a boxed int 2: a long or the
        // string "2" would fail.
        Assert.Equal(2, data.GetData("chardata", "charid", "CHAR_02")["index"]);
        Assert.Equal(1000, Game.User.m_Gold);
    }

    [Fact]
    public void SavedRowsComeBackByIndexAfterARestart()
    {
        Game.Start();
        Game.Data.m_ItemShopList[3].isBuy = true;
        Game.Data.m_CharDataList[2].isBuy = true;
        Game.Data.m_QuestDataList[5].ClearType = EnumKind.QuestClearType.GETREWARD;
        Game.User.m_Gold = 42;
        Game.User.m_BestScore = 9;
        // Each list has its own save call; a row changed without its save is not expected to
        // survive the restart.
        Game.Data.ItemSave();
        Game.Data.CharSave();
        Game.Data.QuestSave();
        Game.User.Save();

        // Restart runs the quit command and starts again in the same DataPath with the singleton
        // cleared, so every list is rebuilt from the sheets plus the saved prefs.
        Game.Restart();
        Assert.True(Game.Data.m_ItemShopList[3].isBuy);
        // The untouched neighbour rows check that saved flags are matched to their own row and are
        // not set across the list.
        Assert.False(Game.Data.m_ItemShopList[4].isBuy);
        Assert.True(Game.Data.m_CharDataList[2].isBuy);
        // The price column is still expected to come from the sheet after the saved flags are
        // applied.
        Assert.Equal("800", Game.Data.m_CharDataList[2].BuyCoin);
        Assert.Equal(EnumKind.QuestClearType.GETREWARD, Game.Data.m_QuestDataList[5].ClearType);
        Assert.Equal(EnumKind.QuestClearType.NONE, Game.Data.m_QuestDataList[6].ClearType);
        Assert.Equal(42, Game.User.m_Gold);
        Assert.Equal(9, Game.User.m_BestScore);
    }

    [Fact]
    public void SheetTextsInTheirThreeForms()
    {
        Game.Start();
        DataManager data = Game.Data;
        // The int and string forms agree, and the default language is the first one; an unknown id
        // gives null in this form but "" in the two-argument form.
        Assert.Equal("코인이 부족합니다", data.GetSheetText(602));
        Assert.Equal("코인이 부족합니다", data.GetSheetText("602"));
        Assert.Null(data.GetSheetText(999));
        // The second argument is put into the sheet's text, giving level 3 in the label.
        Assert.Equal("블럭 강화 Lv.3", data.GetSheetText("204", "3"));
        Assert.Equal("", data.GetSheetText("999", "3"));
        data.textType = DataManager.eTextType.ENG;
        Assert.Equal("Not enough coins", data.GetSheetText(602));
        data.textType = DataManager.eTextType.JP;
        Assert.Equal("動画を見ると7コインがもらえます", data.GetSheetText("553", "7"));
    }

    [Fact]
    public void PrerequisiteChainsForQuestsAndShopItems()
    {
        Game.Start();
        DataManager data = Game.Data;
        List<QuestData> quests = data.m_QuestDataList;
        Assert.True(data.QuestCheck(quests[0]));
        Assert.False(data.QuestCheck(quests[1]));
        // CLEAR is not enough: a prerequisite quest must reach GETREWARD, and a NeedQuest naming
        // no row blocks the quest.
        quests[0].ClearType = EnumKind.QuestClearType.CLEAR;
        Assert.False(data.QuestCheck(quests[1]));
        quests[0].ClearType = EnumKind.QuestClearType.GETREWARD;
        Assert.True(data.QuestCheck(quests[1]));
        quests[1].NeedQuest = "QUEST_99";
        Assert.False(data.QuestCheck(quests[1]));

        List<ItemShopData> items = data.m_ItemShopList;
        // Row 3 needs nothing, row 4 needs row 3 bought, and a NeedItem naming no row blocks it.
        Assert.True(data.ItemShopCheck(items[3]));
        Assert.False(data.ItemShopCheck(items[4]));
        items[3].isBuy = true;
        Assert.True(data.ItemShopCheck(items[4]));
        items[4].NeedItem = "ITEM_99";
        Assert.False(data.ItemShopCheck(items[4]));
    }

    /// <summary>
    /// Returns each result's share of the draws: every draw adds 1/draws to its key, so the shares
    /// sum to 1, and a null pick counts as "none". With 4 draws giving a, a, null and b, the result
    /// is a 0.5, none 0.25 and b 0.25.
    /// </summary>
    static Dictionary<string, double> Share<T>(int draws, System.Func<T> pick, System.Func<T, string> name)
    {
        var counts = new Dictionary<string, double>();
        for (int i = 0; i < draws; i++)
        {
            T each = pick();
            string key = each == null ? "none" : name(each);
            counts[key] = (counts.TryGetValue(key, out double n) ? n : 0) + 1.0 / draws;
        }
        return counts;
    }

    [Fact]
    public void RandomPickersFollowTheirRules()
    {
        Game.Start();
        DataManager data = Game.Data;
        // Seeding makes the 20000 draws repeat from run to run, so the 0.02 margins cannot fail by
        // chance.
        UnityEngine.Random.InitState(11);
        const int draws = 20000;

        // Closest rate to a draw in 0..70 (ties keep the earlier row): 30 for 0..40, 50 for 41..60.
        var closest = Share(draws, data.GetPatternData, p => p.ControlRate.ToString());
        // Traced: 41 of 71 values is about 0.577 and 20 of 71 is about 0.282, which leaves 61..70
        // (10 values) for the rate 70.
        Assert.InRange(closest["30"], 41 / 71.0 - 0.02, 41 / 71.0 + 0.02);
        Assert.InRange(closest["50"], 20 / 71.0 - 0.02, 20 / 71.0 + 0.02);

        // Cumulative weights 30, 50, 70 over a draw in 0..150.
        var weighted = Share(draws, data.GetPatternDataTwo, p => p.ControlRate.ToString());
        // Traced: 0..30 is 31 values for 30, 31..80 is 50 values for 50, and 81..150 is 70 values
        // for 70.
        Assert.InRange(weighted["30"], 31 / 151.0 - 0.02, 31 / 151.0 + 0.02);
        Assert.InRange(weighted["70"], 70 / 151.0 - 0.02, 70 / 151.0 + 0.02);

        // An item only on a draw below the highest weight (50 in 100), then the closest weight:
        // the coin (50) for 30..50, the letters share 10 and the last of them wins.
        var item = Share(draws, data.GetItemData, i => i.Name);
        Assert.InRange(item["none"], 0.48, 0.52);
        // Traced: 0.5 for the item draw times 21 of 51 values is about 0.206.
        Assert.InRange(item["coin"], 0.5 * 21 / 51.0 - 0.02, 0.5 * 21 / 51.0 + 0.02);
        Assert.False(item.ContainsKey("b"));
        Assert.True(item.ContainsKey("s"));

        // 20 in 101 gives an item, then cumulative weights 50, 10 x 5 over 0..100.
        var itemTwo = Share(draws, data.GetItemDataTwo, i => i.Name);
        // Traced: none takes 81 of 101, about 0.802; coin takes 20/101 times 51/101, about 0.100.
        Assert.InRange(itemTwo["none"], 81 / 101.0 - 0.02, 81 / 101.0 + 0.02);
        Assert.InRange(itemTwo["coin"], 20 / 101.0 * 51 / 101.0 - 0.02, 20 / 101.0 * 51 / 101.0 + 0.02);
        // Instantiate appends "(Clone)" to names, so a lookup by a spawned item's name must still
        // find its row.
        Assert.Equal("coin", data.GetItemData("coin(Clone)").Name);
    }
}
