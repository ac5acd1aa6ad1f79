/*
 * Draws one quest row and handles claiming its reward. SetClearPrefab shows the quest name and a
 * "current / target" line picked by the quest Type. It then decides whether the quest is still in
 * progress or cleared by comparing the matching user counter with the target, shows the matching
 * background and writes the new state back to DataManager. Click pays out only when that state is
 * CLEAR, then marks the quest GETREWARD, saves, and makes the quest list rebuild itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearPrefab : MonoBehaviour
{
    public Image m_SuccessBGImg;
    public Image m_SuccessCoinBgImg;
    public Image m_NormalBgImg;
    public Image m_NormalCoinBgImg;

    public Text m_NameText;
    public Text m_DescText;
    public Text m_CoinValueText;
    /// <summary>
    /// Set by SetClearPrefab and read and updated by Click, so SetClearPrefab must run on a row
    /// before its Click.
    /// </summary>
    QuestData data = null;

    uint m_Coin = 0;

    public void SetClearPrefab(QuestData data_)
    {
        data = data_;

        m_NameText.text = DataManager.GetInstance.GetSheetText(data_.NameSQ);

        // 퀘스트 개념별 텍스트 값 넣기
        switch (data_.Type)
        {
            case "RECORD":
                // RECORD compares against the previous run's score, ACCRUE against the accumulated
                // score.
                m_DescText.text = DataManager.GetInstance.m_UserData.m_beforeScore + " / " + data.Value;
                break;

            case "ACCRUE":
                m_DescText.text = DataManager.GetInstance.m_UserData.m_AccureScore + " / " + data.Value;
                break;

            // Each case prints the same user counter that the check further down compares for that
            // Type; an unlisted Type leaves the description text unchanged.
            case "COIN_EAMING":
                m_DescText.text = DataManager.GetInstance.m_UserData.m_GetGold + " / " + data.Value;
                break;

            case "ITEM_EAMING":
                m_DescText.text = DataManager.GetInstance.m_UserData.m_AccureItemUse + " / " + data.Value;
                break;
            case "GAME_OVER":
                m_DescText.text = DataManager.GetInstance.m_UserData.m_GameOverCount + " / " + data.Value;
                break;
        }

        m_CoinValueText.text = data_.RewardValue;

        EnumKind.QuestClearType eClearType = data_.ClearType;

        // NONE is treated as PROGRESS here so a fresh quest still goes through the clear check
        // below.
        if(data.ClearType == EnumKind.QuestClearType.NONE)
        {
            eClearType = EnumKind.QuestClearType.PROGRESS;
        }

        // 퀘스트가 클리어중이거나 아직 진행 안했으면 클리어 퀘스트인지 확인
        if (eClearType == EnumKind.QuestClearType.PROGRESS || data.ClearType == EnumKind.QuestClearType.NONE)
        {
            switch (data_.Type)
            {
                case "RECORD":
                    // long.Parse throws on a non-numeric Value. Example: RECORD with Value "500"
                    // and m_beforeScore 620 gives 620 >= 500, so the state becomes CLEAR; at 480
                    // it stays PROGRESS.
                    if (DataManager.GetInstance.m_UserData.m_beforeScore >= long.Parse(data_.Value))
                    {
                        eClearType = EnumKind.QuestClearType.CLEAR;
                    }
                    break;

                case "ACCRUE":
                    if (DataManager.GetInstance.m_UserData.m_AccureScore >= long.Parse(data_.Value))
                    {
                        eClearType = EnumKind.QuestClearType.CLEAR;
                    }
                    break;

                case "COIN_EAMING":
                    if (DataManager.GetInstance.m_UserData.m_GetGold >= long.Parse(data_.Value))
                    {
                        eClearType = EnumKind.QuestClearType.CLEAR;
                    }
                    break;

                case "ITEM_EAMING":
                    if (DataManager.GetInstance.m_UserData.m_AccureItemUse >= long.Parse(data_.Value))
                    {
                        eClearType = EnumKind.QuestClearType.CLEAR;
                    }
                    break;
                case "GAME_OVER":
                    if (DataManager.GetInstance.m_UserData.m_GameOverCount >= long.Parse(data_.Value))
                    {
                        eClearType = EnumKind.QuestClearType.CLEAR;
                    }
                    break;
            }
        }

        // Writing onto the shared QuestData lets a CLEAR or GETREWARD state carry over to later
        // redraws; those states skip the check above and keep their value.
        data.ClearType =eClearType;

        //클리어 형태에 맞게 진행중인경우에는 흰바탕, 성공할경우 파란색 바탕
        if (eClearType == EnumKind.QuestClearType.PROGRESS)
        {
            // Only PROGRESS and CLEAR switch a background pair on; any other state leaves both
            // pairs as they are.
            m_NormalBgImg.gameObject.SetActive(true);
            m_NormalCoinBgImg.gameObject.SetActive(true);
        }
        else if (eClearType == EnumKind.QuestClearType.CLEAR)
        {
            m_SuccessBGImg.gameObject.SetActive(true);
            m_SuccessCoinBgImg.gameObject.SetActive(true);
        }

        // Stores the re-evaluated quest; UI_Clear saves all quests after it has built every row.
        DataManager.GetInstance.SetQuestData(data);
    }

    public void Click()
    {
        RPGSoundManager.Instance.PlayUISound(1);
        // Rows that are not CLEAR only play the click sound.
        if (data.ClearType != EnumKind.QuestClearType.CLEAR) return;

        // 코인 증가
        m_Coin = uint.Parse(data.RewardValue);
        UIManager.GetInstance.m_Coin.Open(m_Coin);

        DataManager.GetInstance.m_UserData.Save();

        // 퀘스트 보상받은상태로 변경
        data.ClearType = EnumKind.QuestClearType.GETREWARD;
        DataManager.GetInstance.SetQuestData(data);
        DataManager.GetInstance.QuestSave();
        // ScrollRefresh destroys every row, this one included, and rebuilds the list without
        // GETREWARD quests, so the claimed quest drops out.
        UIManager.GetInstance.m_Clear.ScrollRefresh();
    }

    public void AddmoneyCallBack()
    {
    }
}
