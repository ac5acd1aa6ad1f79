/*
 * Runs the options panel: it mirrors DataManager's BGM and sound-effect flags in paired on and off
 * images, toggles them, and routes the other buttons to the board, intro help, the store review
 * page, leaderboard or sign-in, and an external site. Opening it closes the clear and market
 * panels first so only one side panel shows. Each toggle flips its flag, updates the images and
 * then calls SaveOption, so every click is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Android.App;
using SA.Android.Content;

/// <summary>
/// 옵션 UI
/// </summary>
public class UI_Option : MonoBehaviour
{
    [Tooltip("나가기 버튼")]
    public Button m_ExitBtn;
    [Tooltip("배경음 온오프 버튼")]
    public Button m_BGMOnOffBtn;
    [Tooltip("효과음 온오프 버튼")]
    public Button m_SEOnOffBtn;
    [Tooltip("유저정보 버튼")]
    public Button m_PersonalDataBtn;
    [Tooltip("이용계약 버튼")]
    public Button m_UtilizationBtn;
    [Tooltip("헬프 버튼")]
    public Button m_HelpBtn;
    [Tooltip("리뷰 버튼")]
    public Button m_ReviewBtn;
    [Tooltip("내 정보 버튼")]
    public Button m_MyInfoBtn;
    [Tooltip("BGM on 버튼 이미지")]
    public Image m_BgmOnImg;
    [Tooltip("BGM off 버튼 이미지")]
    public Image m_BgmOffImg;
    [Tooltip("효과음 on 버튼 이미지")]
    public Image m_SeOnImg;
    [Tooltip("효과음 off 버튼 이미지")]
    public Image m_SeOffImg;

    private string googleMarketURL = "market://details?id=";

    public void Open()
    {
        UIManager.GetInstance.m_Clear.Close();
        UIManager.GetInstance.m_Market.Close();
        gameObject.SetActive(true);
        // Images are set from the stored flags on every open, so the panel reflects changes made
        // elsewhere.
        if (DataManager.GetInstance.m_isBgm)
        { 
            m_BgmOnImg.gameObject.SetActive(true);
            m_BgmOffImg.gameObject.SetActive(false);
        }
        else
        {
            m_BgmOnImg.gameObject.SetActive(false);
            m_BgmOffImg.gameObject.SetActive(true);
        }

        if (DataManager.GetInstance.m_IsSound)
        {
            m_SeOnImg.gameObject.SetActive(true);
            m_SeOffImg.gameObject.SetActive(false);
        }
        else
        {
            m_SeOnImg.gameObject.SetActive(false);
            m_SeOffImg.gameObject.SetActive(true);
        }
        m_ReviewBtn.gameObject.SetActive(true);

    }

    public void IDChangeClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        SetUserIDText("IDCHANGE");
    }

    public void BGMOnOffClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        // Turning BGM on restarts the main BGM; turning it off only swaps the images, with no
        // sound call here.
        DataManager.GetInstance.m_isBgm = !DataManager.GetInstance.m_isBgm;
        if (DataManager.GetInstance.m_isBgm)
        {
            m_BgmOnImg.gameObject.SetActive(true);
            m_BgmOffImg.gameObject.SetActive(false);
            RPGSoundManager.Instance.PlayBgm(RPGSoundManager.eSoundBGM.MainBGM);
        }
        else
        {
            m_BgmOnImg.gameObject.SetActive(false);
            m_BgmOffImg.gameObject.SetActive(true);
        }

        DataManager.GetInstance.SaveOption();
    }

    public void SEOnOffClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        // Only the images and the saved flag change; no sound call is made for either state.
        DataManager.GetInstance.m_IsSound = !DataManager.GetInstance.m_IsSound;
        if (DataManager.GetInstance.m_IsSound)
        {
            m_SeOnImg.gameObject.SetActive(true);
            m_SeOffImg.gameObject.SetActive(false);
        }
        else
        {
            m_SeOnImg.gameObject.SetActive(false);
            m_SeOffImg.gameObject.SetActive(true);
        }
        DataManager.GetInstance.SaveOption();
    }

    public void PersonalDataClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        // PersonalData opens the TERM board, while Utilization opens INF.
        UIManager.GetInstance.m_Board.Open(EnumKind.BoardUIState.TERM);
    }

    public void UtilizationClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        UIManager.GetInstance.m_Board.Open(EnumKind.BoardUIState.INF);
    }

    public void HelpClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        // Opens the intro in HELP mode, unlike the Start_Intro mode used by the main start button.
        UIManager.GetInstance.m_Intro.Open(EnumKind.IntroOpenState.HELP);
    }

    public void ReviewClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        AndroidManager.Instance._isGoogle = true;
        string _productName = Application.productName;
        string _iosID = Application.identifier;
               

        // Builds a VIEW intent on the market scheme with the app's own identifier, so Android
        // opens the store listing for this app.
        AN_Intent intent = new AN_Intent("android.intent.action.VIEW", new System.Uri("market://details?id=" + _iosID));
        AN_MainActivity.Instance.StartActivity(intent);
    }

    public void OpenPlatform()
    {      
        // With a previously signed-in Google account the leaderboard shows at once; otherwise
        // Google Play sign-in starts instead. Both paths set the Google flag first.
        if (SA.Android.GMS.Auth.AN_GoogleSignIn.GetLastSignedInAccount() != null)
        {
            AndroidManager.Instance._isGoogle = true;
            AndroidManager.Instance.ShowLeaderBoard();
        }
        else
        {
            AndroidManager.Instance._isGoogle = true;
            AndroidManager.Instance.InitGooglePlay();
        }
    }

    public void OpenDaltarix()
    {
        // Opens the address in the system browser through Application.OpenURL.
        Application.OpenURL("http://www.studio.example");
    }

    public void MyInfoClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        UIManager.GetInstance.m_Board.Open(EnumKind.BoardUIState.MYINFO);
    }

    public void ExitClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        // Closes through UIManager's reference to this panel.
        UIManager.GetInstance.m_Option.Close();
    }
    public void SetUserIDText(string str_)
    {

    }
    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void TextEnter()
    {
        
    }

    public void SetNickNameCallBack()
    {
    }

    public void OpenCloud()
    {
        
    }

}
