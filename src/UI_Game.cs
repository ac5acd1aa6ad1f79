/*
 * Drives the in-game HUD: Open zeroes the gold and move counters and their texts, resets the bonus
 * letter icons, then asks GameManager to start the game and hides the banner ad. During play,
 * GoldCountUp and BlockCountUp advance the local counters, refresh their texts and report to the
 * shared user data. GetBonus swaps one letter from its unearned image to its earned one, and
 * BonusRelease turns all five back. GameStart only hides the touch-to-start prompts and the start
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Game : MonoBehaviour
{
    [Tooltip("일시정지 버튼")]
    public Button m_PauseBtn;
    [Tooltip("게임시작버튼")]
    public Button m_GameStartBtn;
    [Tooltip("획득 골드 텍스트")]
    public Text m_GoldText;
    [Tooltip("블럭 카운트 텍스트")]
    public Text m_BlockCountText;
    [Tooltip("미획득 보너스 B")]
    public Image m_Bonus_bf;
    [Tooltip("미획득 보너스 O")]
    public Image m_Bonus_of;
    [Tooltip("미획득 보너스 N")]
    public Image m_Bonus_nf;
    [Tooltip("미획득 보너스 U")]
    public Image m_Bonus_uf;
    [Tooltip("미획득 보너스 S")]
    public Image m_Bonus_sf;
    [Tooltip("획득 보너스 B")]
    public Image m_Bonus_bt;
    [Tooltip("획득 보너스 O")]
    public Image m_Bonus_ot;
    [Tooltip("획득 보너스 N")]
    public Image m_Bonus_nt;
    [Tooltip("획득 보너스 U")]
    public Image m_Bonus_ut;
    [Tooltip("획득 보너스 S")]
    public Image m_Bonus_st;
    [Tooltip("터치 투 스타트 이미지1")]
    public Image m_TouchToStart1;
    [Tooltip("터치 투 스타트 이미지2")]
    public Image m_TouchToStart2;
    [Tooltip("보너스 그룹")]
    public GameObject m_BonusGroup;
    [Tooltip("보너스타임 __ 보너스  이펙트")]
    public GameObject m_BonusEffect;
    [Tooltip("보너스타임 __ 타임 이펙트 ")]
    public GameObject m_TimeEffect;

    /// <summary>
    /// Gold earned in this session only; Open resets it to 0.
    /// </summary>
    public int m_GetGold;
    public int m_ControlCount; // 핸들링 카운트(게임 플레이시간)

    public void Pause()
    {
        UIManager.GetInstance.m_PauseBtn.Open();
    }
    /// <summary>
    /// Adds 2 to the session gold, so after three calls the text reads 6; the saved total is
    /// advanced separately by UserData.GoldCountUp, which sets its own amount.
    /// </summary>
    public void GoldCountUp()
    {
        this.m_GetGold = this.m_GetGold + 2;
        this.m_GoldText.text = this.m_GetGold.ToString();
        DataManager.GetInstance.m_UserData.GoldCountUp();
    }
    /// <summary>
    /// Each call counts one move here and also adds 1 to the user data's m_AccureScore, which Open
    /// does not reset.
    /// </summary>
    public void BlockCountUp()
    {
        this.m_ControlCount += 1;
        DataManager.GetInstance.m_UserData.m_AccureScore += 1;
        this.m_BlockCountText.text = this.m_ControlCount.ToString();
    }
    public void Open()
    {
        this.gameObject.SetActive(true);
        this.m_GoldText.text = "0";
        this.m_BlockCountText.text = "0";
        this.m_GetGold = 0;
        this.m_ControlCount = 0;
        // Resets the letters before GameStart so a new run never shows letters earned in the
        // previous one.
        BonusRelease();
        GameManager.GetInstance.GameStart();
        
        //GameOver 전면 광고 Close 후에, 다시 배너광고 Hide로 되어서
        //맨처음 광고가 보이다가 사라지다 보이는 현상이 있음 
        AdsManager.Instance.HideBanner();
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Any string other than lowercase b, o, n, u or s matches no case and changes nothing;
    /// repeating a letter leaves it earned.
    /// </summary>
    public void GetBonus(string name_)
    {
        switch (name_)
        {
            case "b":
                this.m_Bonus_bf.gameObject.SetActive(false);
                this.m_Bonus_bt.gameObject.SetActive(true);
                break;
            case "o":
                this.m_Bonus_of.gameObject.SetActive(false);
                this.m_Bonus_ot.gameObject.SetActive(true);
                break;
            case "n":
                this.m_Bonus_nf.gameObject.SetActive(false);
                this.m_Bonus_nt.gameObject.SetActive(true);
                break;
            case "u":
                this.m_Bonus_uf.gameObject.SetActive(false);
                this.m_Bonus_ut.gameObject.SetActive(true);
                break;
            case "s":
                this.m_Bonus_sf.gameObject.SetActive(false);
                this.m_Bonus_st.gameObject.SetActive(true);
                break;
        }
    }
    public void BonusRelease()
    {
        this.m_Bonus_bf.gameObject.SetActive(true);
        this.m_Bonus_of.gameObject.SetActive(true);
        this.m_Bonus_nf.gameObject.SetActive(true);
        this.m_Bonus_uf.gameObject.SetActive(true);
        this.m_Bonus_sf.gameObject.SetActive(true);
        this.m_Bonus_bt.gameObject.SetActive(false);
        this.m_Bonus_ot.gameObject.SetActive(false);
        this.m_Bonus_nt.gameObject.SetActive(false);
        this.m_Bonus_ut.gameObject.SetActive(false);
        this.m_Bonus_st.gameObject.SetActive(false);
        BonusEffectActive(false);
    }
    public void GameStart()
    {
        this.m_TouchToStart1.gameObject.SetActive(false);
        this.m_TouchToStart2.gameObject.SetActive(false);
        this.m_GameStartBtn.gameObject.SetActive(false);
    }
    /// <summary>
    /// One flag drives the bonus group and both bonus-time effects, so they are always shown or
    /// hidden together.
    /// </summary>
    public void BonusEffectActive(bool tf_)
    {
        this.m_BonusGroup.SetActive(tf_);
        this.m_TimeEffect.SetActive(tf_);
        this.m_BonusEffect.SetActive(tf_);
    }
}
