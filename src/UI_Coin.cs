using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin reward: adds the coins, shows the amount and closes itself after a second.
/// </summary>
public class UI_Coin : MonoBehaviour
{
    [Tooltip("보상 코인 텍스트")]
    public Text m_CoinText;
    [Tooltip("닫기 버튼")]
    public Button m_ExitBtn;

    public void Open(uint coin_)
    {
        DataManager.GetInstance.m_UserData.m_Gold += coin_;
        m_CoinText.text = "X" + coin_.ToString("N0");
        UIManager.GetInstance.m_Main.RefreshGold();

        gameObject.SetActive(true);
        StartCoroutine(CloseDirect());
    }

    IEnumerator CloseDirect()
    {
        yield return new WaitForSeconds(1.0f);
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
