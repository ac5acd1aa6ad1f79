/*
 * Shows a two-page intro: Open stores why it was opened and shows page one, Intro1Click flips to
 * page two, and Intro2Click closes the panel and, only when the stored state is Start_Intro,
 * starts a new game.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Intro : MonoBehaviour
{
    [Tooltip("인트로 이미지1")]
    public Image m_Intro1;
    [Tooltip("인트로 이미지2")]
    public Image m_Intro2;

    /// <summary>
    /// Set by Open and read in Intro2Click; any other state just closes the intro without starting
    /// a game.
    /// </summary>
    private EnumKind.IntroOpenState m_OpenState;

    /// <summary>
    /// 해당 창을 연다.
    /// </summary>
    /// <param name="state_"></param>
    public void Open(EnumKind.IntroOpenState state_)
    {
        this.m_Intro1.gameObject.SetActive(true);
        this.m_Intro2.gameObject.SetActive(false);
        this.m_OpenState = state_;

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 해당 창 닫는다.
    /// </summary>
    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 인트로1의 버튼을 누르면 인트로2로 넘어가기
    /// </summary>
    public void Intro1Click()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eSoundUI.Confirm);

        this.m_Intro2.gameObject.SetActive(true);
        this.m_Intro1.gameObject.SetActive(false);
    }

    /// <summary>
    /// 인트로2의 버튼을 누르고 게임시작
    /// </summary>
    public void Intro2Click()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eSoundUI.Confirm);

        this.m_Intro2.gameObject.SetActive(false);
        Close();

        // The character and start settings are prepared before UI_Game.Open, which itself calls
        // GameManager.GameStart.
        if (this.m_OpenState == EnumKind.IntroOpenState.Start_Intro)
        {
            GameManager.GetInstance.CreateCharacter();
            GameManager.GetInstance.GameStartSetting();
            UIManager.GetInstance.m_Main.Close();
            UIManager.GetInstance.m_Game.Open();
            DataManager.GetInstance.m_UserData.PlayCountUp();
        }
    }
}
