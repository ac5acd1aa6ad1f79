/*
 * Shows a title, a message and a coin count, with OK and an optional cancel button, and each click
 * plays a sound first. OK closes the popup and starts AdsManager's rewarded video, while cancel
 * only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game over's offer of a rewarded video for the run's coins.
/// </summary>
public class UI_PopupMessage : MonoBehaviour
{
    [Tooltip("제목 텍스트")]
    public Text m_TitleText;
    [Tooltip("메세지 텍스트")]
    public Text m_MessageText;
    [Tooltip("코인 텍스트")]
    public Text m_GoldText;
    [Tooltip("확인 버튼")]
    public Button m_OkBtn;
    [Tooltip("취소 버튼")]
    public Button m_CancelBtn;

    // okOnly_ hides the cancel button.
    public void Open(string title_, string message_, int gold_, bool okOnly_)
    {
        m_TitleText.text = title_;
        m_MessageText.text = message_;
        // The amount has no digit grouping, unlike the N0 used elsewhere: 1500 shows as X1500.
        m_GoldText.text = "X" + gold_.ToString();
        m_CancelBtn.gameObject.SetActive(!okOnly_);
        gameObject.SetActive(true);
    }

    public void OkClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eSoundUI.Confirm);
        Close();
        // The coins themselves are not handled in this class.
        AdsManager.Instance.ShowRewardVideo();
    }

    public void CancelClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
