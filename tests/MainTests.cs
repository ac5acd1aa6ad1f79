/*
 * Checks the main screen's character browser: the arrows step through the characters and wrap at
 * both ends. It also checks buying through the confirm dialog, the short message when gold is too
 * low, and booster buttons with none owned. Gold and owned flags are read straight from the user
 * and data lists, and ownership is checked again after a restart.
 */
using Xunit;

public class MainTests
{
    [Fact]
    public void ArrowsBrowseTheCharactersAndWrap()
    {
        Game.Start();
        // Traced: one right from the first character shows CHAR_02, not owned, with its buy button
        // and a price of 500.
        Game.Run("click UI_Main ArrowClick Arrow_Right");
        string shown = Game.Show();
        Assert.Contains("CHAR_02", shown);
        Assert.DoesNotContain("CHAR_01", shown);
        Assert.Contains("m_BuyBtn", shown);
        Assert.Contains("m_PriceText: 500", shown);

        // Two lefts from CHAR_02 pass CHAR_01 and wrap to CHAR_04, the last of the four rows.
        Game.Run("click UI_Main ArrowClick Arrow_Left", "click UI_Main ArrowClick Arrow_Left");
        shown = Game.Show();
        Assert.Contains("CHAR_04", shown);
        Assert.Contains("m_PriceText: 5,000", shown);

        // One right from CHAR_04 wraps to CHAR_01, the owned starting character, so no buy button
        // shows.
        Game.Run("click UI_Main ArrowClick Arrow_Right");
        Assert.DoesNotContain("m_BuyBtn", Game.Show());
    }

    [Fact]
    public void BuyingACharacterThroughTheDialogKeepsItAfterARestart()
    {
        Game.Start();
        Game.Run("click UI_Main ArrowClick Arrow_Right", "click UI_Main BuyClick");
        // Buy only opens the dialog with the name and price; nothing is spent until OK.
        Assert.Contains("UI_PauseMessage\n  m_MessageText: 고양이\n  m_PriceText: 500", Game.Show());

        Game.Run("click UI_PauseMessage OkClick");
        string shown = Game.Show();
        Assert.DoesNotContain("UI_PauseMessage", shown);
        // Traced: 1000 − 500 leaves 500 shown, and m_UseGold records the 500 spent.
        Assert.Contains("m_GoldText: X  500", shown);
        Assert.DoesNotContain("m_BuyBtn", shown);
        Assert.Contains("m_SelectImg", shown);
        Assert.Equal(500, Game.User.m_UseGold);

        Game.Restart();
        Assert.True(Game.Data.m_CharDataList[1].isBuy);
        Assert.Contains("m_GoldText: X  500", Game.Show());
    }

    [Fact]
    public void TooLittleGoldOrNoBoosterChangesNothing()
    {
        Game.Start();
        // CHAR_04 costs 5,000, more than the 1,000 owned, so a timed message replaces the dialog
        // and is gone after 2 seconds.
        Game.Run("click UI_Main ArrowClick Arrow_Left", "click UI_Main BuyClick");
        string shown = Game.Show();
        Assert.Contains("UI_Message\n  m_MessageText: 코인이 부족합니다", shown);
        Assert.DoesNotContain("UI_PauseMessage", shown);
        Game.Run("wait 2");
        Assert.DoesNotContain("UI_Message", Game.Show());

        // From CHAR_04, two rights reach CHAR_02; cancelling its dialog leaves the flag and gold
        // unchanged.
        Game.Run("click UI_Main ArrowClick Arrow_Right", "click UI_Main ArrowClick Arrow_Right", "click UI_Main BuyClick", "click UI_PauseMessage CancelClick");
        Assert.False(Game.Data.m_CharDataList[1].isBuy);
        Assert.Equal(1000, Game.User.m_Gold);

        // With no wings or ladders owned, these clicks leave both use flags off.
        Game.Run("click UI_Main WingClick", "click UI_Main LadderClick");
        Assert.False(GameManager.GetInstance.m_WingUse);
        Assert.False(GameManager.GetInstance.m_LadderUse);
        Assert.Contains("m_WingImg", Game.Show());
    }
}
