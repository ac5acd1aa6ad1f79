using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Info board with several panels; Open turns on one panel and Close turns off all of them.
/// </summary>
public class UI_Board : MonoBehaviour
{
    //닫기버튼
    public Button m_ExitBtn;

    //블러그 버튼 타이틀 이미지들
    public Image m_TermTextImage;
    public Image m_ReviewTextImage; 
    public Image m_InfTextImage;
    public Image m_HelpTextImage;
    public Image m_MyInfoTextImage;

    //최초 블러그 이미지 오브젝트
    public GameObject m_TermObj;

    //게임 설명 이미지 오브젝트
    public GameObject m_HelpObj;

    //개인정보 이미지오브젝트
    public GameObject m_PrivacyObj;
    
    //내 기록 이미지 오브젝트
    public GameObject Myinfo;

    //기록확인할 텍스트들
    public Text m_IDText;
    public Text m_StartDayText;
    public Text m_PlayTimeText;
    //베스트점수
    public Text m_BestScoreText;
    //누적점수
    public Text m_AccureScoreText;
    //획득코인
    public Text m_GetCoinText;
    //사용코인
    public Text m_UseCoinText;
    //플레이 횟수
    public Text m_PlayGameText;
    

    //텀블러 초기 텍스트
    public Text m_TermText;
    


    //블러그창 열기
    //state_ 파라메터로 어떤 종류의 블러그창 열지 결정
    public void Open(EnumKind.BoardUIState state_)
    {
        this.gameObject.SetActive(true);

        // 상태별 오브젝트 활성화, 상단의 이미지도 활성화
        switch (state_)
        {
            case EnumKind.BoardUIState.TERM:
                m_TermTextImage.gameObject.SetActive(true);
                m_TermObj.SetActive(true);
                break;

            // REVIEW shows only its title image and no content panel.
            case EnumKind.BoardUIState.REVIEW:
                m_ReviewTextImage.gameObject.SetActive(true);
                break;

            case EnumKind.BoardUIState.INF:
                m_InfTextImage.gameObject.SetActive(true);
                m_PrivacyObj.SetActive(true);
                break;

            case EnumKind.BoardUIState.HELP:
                m_HelpTextImage.gameObject.SetActive(true);
                m_HelpObj.SetActive(true);
                break;

            case EnumKind.BoardUIState.MYINFO:
                // MYINFO fills its texts every time it opens, so values are current.
                Myinfo.gameObject.SetActive(true);
                m_MyInfoTextImage.gameObject.SetActive(true);

                MyInfoSet();
                break;
        }


    }

    //블러그창 닫기
    public void Close()
    {
        // 모든 오브젝트와 이미지 비활성화
        m_TermObj.SetActive(false);
        m_HelpObj.SetActive(false);
        m_PrivacyObj.SetActive(false);
        Myinfo.SetActive(false);

        m_TermTextImage.gameObject.SetActive(false);
        m_ReviewTextImage.gameObject.SetActive(false);
        m_InfTextImage.gameObject.SetActive(false);
        m_HelpTextImage.gameObject.SetActive(false);
        m_MyInfoTextImage.gameObject.SetActive(false);
        //닫은다음 활성화 종료
        this.gameObject.SetActive(false);
    }

    //내게임 세팅 가져오기
    public void MyInfoSet()
    {
        UserData data_ = DataManager.GetInstance.m_UserData;
        //게임 시작
        m_StartDayText.text = data_.m_GameStartDay.ToString();
        //플레이 시간
        m_PlayTimeText.text = ((data_.m_PlayTime) / 3600).ToString();
        //최고 기록
        m_BestScoreText.text = data_.m_BestScore.ToString();
        //누적 기록
        m_AccureScoreText.text = data_.m_AccureScore.ToString();
        //획득 코인
        m_GetCoinText.text = data_.m_GetGold.ToString();
        //사용한 코인
        m_UseCoinText.text = data_.m_UseGold.ToString();
        //플레이 횟수
        m_PlayGameText.text = data_.m_PlayCount.ToString();
    }
}
