using System.Linq;
using Xunit;

public class RunTests
{
    [Fact]
    public void AligningBlocksScoresAndAMissedBlockEndsTheRun()
    {
        Game.Start();
        Game.StartRun(7);
        Assert.True(Game.UI.m_Game.gameObject.activeSelf);

        Game.PlayWell(12);
        Assert.True(Game.UI.m_Game.gameObject.activeSelf);
        int score = Game.UI.m_Game.m_ControlCount;
        Assert.True(score > 3);
        Assert.Equal(score.ToString(), Game.UI.m_Game.m_BlockCountText.text);
        Assert.Equal(score, Game.User.m_AccureScore);

        Game.PlayUntilOver();
        Assert.False(Game.UI.m_Game.gameObject.activeSelf);
        Assert.Equal(score.ToString(), Game.UI.m_GameOver.m_Score.text);
    }
}
