/*
 * Fades out the logo image, then starts the main music, initialises Google Play and billing,
 * closes itself and opens the main screen with the user's gold and item counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Logo : MonoBehaviour
{
    [Tooltip("로고 이미지")]
    public Image m_LogoImage;

    public void Open()
    {
        this.gameObject.SetActive(true);

        StartCoroutine(LogoDirect());
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    public void LogoEnd()
    {
        OpenPlatform();
        Close();
        UIManager.GetInstance.m_Main.Open(DataManager.GetInstance.m_UserData.m_Gold,
                                          DataManager.GetInstance.m_UserData.m_WingCount,
                                          DataManager.GetInstance.m_UserData.m_RocketCount,
                                          DataManager.GetInstance.m_UserData.m_LadderCount);
    }
    /// <summary>
    /// Lowers alpha by 0.1 every 0.1 seconds; from an opaque image that is about ten steps, roughly
    /// one second, and the loop breaks without waiting once alpha reaches 0 or below.
    /// </summary>
    IEnumerator LogoDirect()
    {
        while (true)
        {
            Color alpha = m_LogoImage.color;
            alpha.a -= 0.1f;
            m_LogoImage.color = alpha;
            if (m_LogoImage.color.a <= 0)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }

        RPGSoundManager.Instance.PlayBgm(RPGSoundManager.eSoundBGM.MainBGM);
        LogoEnd();
        yield return null;
    }

    void OpenPlatform()
    {
        AndroidManager.Instance.InitGooglePlay();
        AndroidManager.Instance.InitBilling();
    }
}
