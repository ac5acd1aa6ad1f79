/*
 * Stops game time while the pause window is open: Open sets the time scale to zero and Close sets
 * it back to one. Resume only closes the window. HomeClick also takes back the run's coins, closes
 * the game screen, releases the game and opens the main screen with the saved counts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pause window: game time stops while it is open.
/// </summary>
public class UI_Pause : MonoBehaviour
{
    [Tooltip("계속하기 버튼")]
    public Button m_ResumeBtn;
    [Tooltip("홈 버튼")]
    public Button m_HomeBtn;

    public void Open()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        Time.timeScale = 0.0f;
        gameObject.SetActive(true);
    }

    public void ResumeClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        Close();
    }

    // 게임오버의 홈과 같이: 이번 게임 코인을 되돌리고 메인으로
    public void HomeClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        // Closing first restores the time scale before the main screen opens.
        Close();

        UserData user_ = DataManager.GetInstance.m_UserData;
        user_.SetGold(UIManager.GetInstance.m_Game.m_GetGold);
        UIManager.GetInstance.m_Game.Close();
        GameManager.GetInstance.Release();
        UIManager.GetInstance.m_Main.Open(user_.m_Gold, user_.m_WingCount, user_.m_RocketCount, user_.m_LadderCount);
        RPGSoundManager.Instance.PlayBgm(RPGSoundManager.eSoundBGM.MainBGM);
    }

    public void Close()
    {
        Time.timeScale = 1.0f;
        gameObject.SetActive(false);
    }
}
