/*
 * Checks that the logo screen gives way to the main screen within two seconds, showing 1,000
 * starting gold and no wings.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheLogoFadesIntoTheMainScreenWithTheStartingGold()
    {
        // wait 0 keeps the logo on screen, so it can be checked before the main screen appears.
        Game.Start(wait: 0);
        Assert.StartsWith("UI_Logo", Game.Show());
        Assert.DoesNotContain("UI_Main", Game.Show());

        Game.Run("wait 2");
        string shown = Game.Show();
        Assert.DoesNotContain("UI_Logo", shown);
        Assert.Contains("UI_Main", shown);
        Assert.Contains("m_GoldText: X  1,000", shown);
        Assert.Contains("m_WingCountText: x0", shown);
    }
}
