/*
 * Drives the main menu: it shows gold and item counts, lets the player cycle through characters,
 * buy locked ones, pick which consumable items to take into the next run, and start a run. Shared
 * state lives in singletons: DataManager holds the character list and user data, GameManager holds
 * the chosen character and the per-item use flags, and UIManager holds the other panels this class
 * opens and closes. Open must be called with the current totals to fill the texts, and ArrowClick
 * keeps m_CharIndex, the visible model and the buy controls in step. BuyClick only checks the
 * price and opens a confirmation panel; marking a character bought happens in CharacterBuyOk,
 * which saves the list and switches the view to the selected state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 메인화면 UI
/// </summary>
public class UI_Main : MonoBehaviour {

    [Tooltip("옵션 버튼 오브젝트")]
    public Button m_OptionBtn;
    [Tooltip("왼쪽 화살표 버튼 오브젝트")]
    public Button m_ArrowLeftBtn;
    [Tooltip("오른쪽 화살표 버튼 오브젝트")]
    public Button m_ArrowRightBtn;
    [Tooltip("게임 스타트 버튼 오브젝트")]
    public Button m_StartBtn;
    [Tooltip("상점 버튼 오브젝트")]
    public Button m_MarketBtn;
    [Tooltip("클리어 버튼 오브젝트")]
    public Button m_ClearBtn;
    [Tooltip("소유 골드 텍스트 오브젝트")]
    public Text m_GoldText;
    [Tooltip("윙 아이템 갯수 텍스트 오브젝트")]
    public Text m_WingCountText;
    [Tooltip("로켓 아이템 갯수 텍스트 오브젝트")]
    public Text m_RocketCountText;
    [Tooltip("사다리 아이템 갯수 텍스트 오브젝트")]
    public Text m_LadderCountText;
    [Tooltip("날개 이미지")]
    public Image m_WingImg;
    [Tooltip("로켓 이미지")]
    public Image m_RocketImg;
    [Tooltip("사다리 이미지")]
    public Image m_LadderImg;
    [Tooltip("날개 선택 이미지")]
    public Image m_SelectWingImg;
    [Tooltip("로켓 선택 이미지")]
    public Image m_SelectRocketImg;
    [Tooltip("사다리 선택 이미지")]
    public Image m_SelectLadderImg;
    [Tooltip("캐릭터 선택 이미지")]
    public Image m_SelectImg;
    [Tooltip("구매 버튼")]
    public Button m_BuyBtn;
    [Tooltip("가격 텍스트")]
    public Text m_PriceText;
    [Tooltip("캐릭터 모델 그룹")]
    public GameObject m_CharImgGroup;
    [Tooltip("캐릭터 X 이미지")]
    public Image m_BuyImage;
    
    private int random;

    /// <summary>
    /// Loaded once in Start from the PlayerPrefs key "Intro" and incremented by GameStartClick.
    /// </summary>
    private int Intro;
    /// <summary>
    /// Index into DataManager's character list and, by position, into the children of
    /// m_CharImgGroup; ArrowClick wraps it to stay within 0 to Count - 1.
    /// </summary>
    public int m_CharIndex;

    public void Start()
    {
        AdsManager.Instance.ShowBannerAD();
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a fresh install reads as
        // intro not yet shown.
        Intro = PlayerPrefs.GetInt("Intro");
    }

    /// <summary>
    /// 옵션 버튼 이벤트
    /// </summary>
    public void OptionClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        UIManager.GetInstance.m_Option.Open();
    }

    /// <summary>
    /// 화살표 이벤트
    /// </summary>
    public void ArrowClick(string name_)
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        // name_ is the clicked arrow's name; any other string leaves the index unchanged but still
        // refreshes the view below.
        switch (name_)
        {
            case "Arrow_Right":
                m_CharIndex++;
                // Wraps forward: with 4 characters, index 3 plus one gives 4, which is not below
                // Count, so it resets to 0.
                if (m_CharIndex >= DataManager.GetInstance.m_CharDataList.Count)
                {
                    m_CharIndex = 0;
                }
                break;

            case "Arrow_Left":
                m_CharIndex--;
                // Going left from 0 gives -1, which wraps to the last entry, e.g. 3 when there are
                // 4 characters.
                if (m_CharIndex < 0)
                {
                    m_CharIndex = DataManager.GetInstance.m_CharDataList.Count - 1;
                }
                break;
        }
        // Hides every model and re-shows only the child whose sibling position equals m_CharIndex,
        // so child order in the group must match the character list order.
        for (int i = 0; i < m_CharImgGroup.transform.childCount; i++)
        {
            m_CharImgGroup.transform.GetChild(i).gameObject.SetActive(false);
            if (m_CharIndex == i)
            {
                m_CharImgGroup.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        // An owned character becomes GameManager's selection at once; a locked one only shows the
        // lock image, buy button and price, and GameManager keeps its previous selection.
        if (DataManager.GetInstance.m_CharDataList[m_CharIndex].isBuy)
        {
            GameManager.GetInstance.SetCharName(m_CharIndex);
            m_BuyImage.gameObject.SetActive(false);
            m_SelectImg.gameObject.SetActive(true);
            m_BuyBtn.gameObject.SetActive(false);
        }
        else
        {
            m_BuyImage.gameObject.SetActive(true);
            m_SelectImg.gameObject.SetActive(false);
            m_BuyBtn.gameObject.SetActive(true);

            int price = 0;
            // BuyCoin is a string; the literal "NONE" is shown as price 0, and any other value
            // goes through int.Parse.
            if (!DataManager.GetInstance.m_CharDataList[m_CharIndex].BuyCoin.Equals("NONE"))
            {
                price = int.Parse(DataManager.GetInstance.m_CharDataList[m_CharIndex].BuyCoin);
            }

            // N0 adds group separators with no decimals, e.g. 12000 shows as 12,000 under an en-US
            // culture.
            m_PriceText.text = price.ToString("N0");
        }
    }

    /// <summary>
    /// 메뉴 이벤트 버튼
    /// </summary>
    public void MenuClick(string name_)
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        // Names other than the three cases only play the click sound.
        switch (name_)
        {
            case "Market":
                UIManager.GetInstance.m_Market.Open();
                break;
            case "Clear":
                UIManager.GetInstance.m_Clear.Open();
                break;
            case "Rank":
                // Sets the Google flag on AndroidManager before asking it to show the leaderboard.
                AndroidManager.Instance._isGoogle = true;
                AndroidManager.Instance.ShowLeaderBoard();
                break;
        }
    }

    /// <summary>
    /// 게임 스타트 버튼
    /// </summary>
    public void GameStartClick()
    {
        // Random.Range with ints excludes the upper bound, so the roll is 0, 1 or 2 and an
        // interstitial shows on about one start in three.
        random = Random.Range(0, 3);
        if (random == 0)
        {
            AdsManager.Instance.CallInterstitial();
        }
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);

        // Intro 0 means the intro has not been seen yet. It opens in Start_Intro mode, which starts
        // the run when the intro ends, and the counter is saved as 1, so later starts go straight
        // to the run.
        if (Intro == 0)
        {
            UIManager.GetInstance.m_Intro.Open(EnumKind.IntroOpenState.Start_Intro);
            Intro++;
            PlayerPrefs.SetInt("Intro", Intro);
        }
        else
        {
            // Normal path: build the character, prepare the run, swap from the main panel to the
            // game panel and count one more play.
            GameManager.GetInstance.CreateCharacter();
            GameManager.GetInstance.GameStartSetting();

            UIManager.GetInstance.m_Main.Close();
            UIManager.GetInstance.m_Game.Open();
            DataManager.GetInstance.m_UserData.PlayCountUp();
        }

        // Whichever branch ran, the main menu and its side panels (option, market, clear) are
        // closed so none stay over the intro or the game.
        UIManager.GetInstance.m_Main.Close();
        UIManager.GetInstance.m_Option.Close();
        UIManager.GetInstance.m_Market.Close();
        UIManager.GetInstance.m_Clear.Close();
    }

    /// <summary>
    /// 오픈
    /// </summary>
    public void Open(long gold_, int wingcount_, int rocketcount_, int laddercount_)
    {
        // Activates first, then writes the four texts from the passed values rather than from
        // DataManager, so the caller decides which totals are shown.
        gameObject.SetActive(true);
        SetGoldText(gold_);
        SetWingCountText(wingcount_);
        SetRocketCountText(rocketcount_);
        SetLadderCountText(laddercount_);
    }

    public void AdCallBack()
    {
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    #region BuySetting
    /// <summary>
    /// 골드 텍스트 설정
    /// </summary>
    public void SetGoldText(long num_)
    {
        // Gold uses "X  " with two spaces and N0 grouping, e.g. 1500 becomes "X  1,500";
        // RefreshGold builds the same format from the stored user gold.
        m_GoldText.text = "X  " + num_.ToString("N0");
    }
    public void RefreshGold()
    {
        m_GoldText.text = "X  " + DataManager.GetInstance.m_UserData.m_Gold.ToString("N0");
    }

    /// <summary>
    /// 날개 텍스트 설정
    /// </summary>
    public void SetWingCountText(int num_)
    {
        // Item counts use a lowercase "x" prefix, e.g. 3 becomes "x3".
        m_WingCountText.text = "x" + num_.ToString("N0");
    }

    /// <summary>
    /// 로켓 텍스트 설정
    /// </summary>
    public void SetRocketCountText(int num_)
    {
        m_RocketCountText.text = "x" + num_.ToString("N0");
    }

    /// <summary>
    /// 사다리 텍스트 설정
    /// </summary>
    public void SetLadderCountText(int num_)
    {
        m_LadderCountText.text = "x" + num_.ToString("N0");
    }

    public void BuyClick()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        CharData charData = DataManager.GetInstance.m_CharDataList[m_CharIndex];

        // Compares the parsed price with current gold; when gold is short it shows sheet text 602
        // through the message panel and returns without opening the confirmation.
        if (int.Parse(charData.BuyCoin) > DataManager.GetInstance.m_UserData.m_Gold)
        {
            UIManager.GetInstance.m_Message.Open(DataManager.GetInstance.GetSheetText(602));
            return;
        }

        string str = DataManager.GetInstance.GetSheetText(charData.NameSQ);

        // The confirmation panel receives the character's display name, its price string and the
        // state key "charbuy".
        dic.Add("str", str);
        dic.Add("buycoin", charData.BuyCoin.ToString());
        dic.Add("state", "charbuy");

        UIManager.GetInstance.m_PauseMessage.Open(dic);
    }

    public void CharacterBuy()
    {
        // Hands the purchase of the current index to DataManager; nothing in the view changes
        // here.
        DataManager.GetInstance.CharacterBuy(m_CharIndex);
    }

    public void CharacterBuyOk()
    {
        // Marks the current character owned and saves the list, then shows its model, makes it
        // GameManager's selection and hides the buy controls, matching what ArrowClick shows for
        // an owned character.
        DataManager.GetInstance.m_CharDataList[m_CharIndex].isBuy = true;
        DataManager.GetInstance.CharSave();

        for (int i = 0; i < m_CharImgGroup.transform.childCount; i++)
        {
            m_CharImgGroup.transform.GetChild(i).gameObject.SetActive(false);
            if (m_CharIndex == i)
            {
                m_CharImgGroup.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        GameManager.GetInstance.SetCharName(m_CharIndex);
        m_BuyImage.gameObject.SetActive(false);
        m_BuyBtn.gameObject.SetActive(false);
        m_SelectImg.gameObject.SetActive(true);
    }
    #endregion
    #region IconSetting
    public void IconRefresh()
    {
        // Rewrites all three counts from the stored totals, discarding any preview left by the
        // toggles below.
        m_WingCountText.text = "x" + DataManager.GetInstance.m_UserData.m_WingCount.ToString();
        m_LadderCountText.text = "x" + DataManager.GetInstance.m_UserData.m_LadderCount.ToString();
        m_RocketCountText.text = "x" + DataManager.GetInstance.m_UserData.m_RocketCount.ToString();
    }

    /// <summary>
    /// 윙 아이콘 사용여부 토글
    /// </summary>
    public void WingClick()
    {
        // The toggle only responds while at least one wing is owned; with zero the click does
        // nothing.
        if (DataManager.GetInstance.m_UserData.m_WingCount > 0)
        {
            // Flips GameManager's use flag; when on, the text shows one less than owned as a
            // preview, e.g. 3 owned shows x2, and turning it off shows x3 again. The stored count
            // is not changed here.
            GameManager.GetInstance.m_WingUse = !GameManager.GetInstance.m_WingUse;
            if (GameManager.GetInstance.m_WingUse)
            {
                m_SelectWingImg.gameObject.SetActive(true);
                m_WingImg.gameObject.SetActive(false);

                int num = DataManager.GetInstance.m_UserData.m_WingCount - 1;
                m_WingCountText.text = "x" + num.ToString();
            }
            else
            {
                m_SelectWingImg.gameObject.SetActive(false);
                m_WingImg.gameObject.SetActive(true);

                int num = DataManager.GetInstance.m_UserData.m_WingCount;
                m_WingCountText.text = "x" + num.ToString();
            }
        }
    }

    /// <summary>
    /// 로켓 아이콘 사용여부 토글
    /// </summary>
    public void RocketClick()
    {
        // Same toggle as WingClick, applied to rockets and the rocket use flag.
        if (DataManager.GetInstance.m_UserData.m_RocketCount > 0)
        {
            GameManager.GetInstance.m_RocketUse = !GameManager.GetInstance.m_RocketUse;
            if (GameManager.GetInstance.m_RocketUse)
            {
                m_SelectRocketImg.gameObject.SetActive(true);
                m_RocketImg.gameObject.SetActive(false);

                int num = DataManager.GetInstance.m_UserData.m_RocketCount - 1;
                m_RocketCountText.text = "x" + num.ToString();
            }
            else
            {
                m_SelectRocketImg.gameObject.SetActive(false);
                m_RocketImg.gameObject.SetActive(true);

                int num = DataManager.GetInstance.m_UserData.m_RocketCount;
                m_RocketCountText.text = "x" + num.ToString();
            }
        }
    }

    /// <summary>
    /// 사다리 아이콘 사용여부 토글
    /// </summary>
    public void LadderClick()
    {
        // Same toggle as WingClick, applied to ladders and the ladder use flag.
        if (DataManager.GetInstance.m_UserData.m_LadderCount > 0)
        {
            GameManager.GetInstance.m_LadderUse = !GameManager.GetInstance.m_LadderUse;
            if (GameManager.GetInstance.m_LadderUse)
            {
                m_SelectLadderImg.gameObject.SetActive(true);
                m_LadderImg.gameObject.SetActive(false);

                int num = DataManager.GetInstance.m_UserData.m_LadderCount - 1;
                m_LadderCountText.text = "x" + num.ToString();
            }
            else
            {
                m_SelectLadderImg.gameObject.SetActive(false);
                m_LadderImg.gameObject.SetActive(true);

                int num = DataManager.GetInstance.m_UserData.m_LadderCount;
                m_LadderCountText.text = "x" + num.ToString();
            }
        }
    }
    #endregion
    
    public void FreeCoinClick()
    {
        
    }
}
