/*
 * Draws one item-shop entry and opens its purchase prompt. SetMarketPrefab fills price, name and
 * description from sheet text and switches to a count-formatted lookup for PASSIVE_PLUS items. It
 * also turns on the icon that matches ResourceID and shows a MAX state for ITEM_08 once bought.
 * Click repeats the sold-out check, checks the player's gold, then passes the item's name and data
 * to the pause message popup and to the market's description.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//상점아이템 프리팹
public class MarketPrefab : MonoBehaviour
{
    //상품가격
    public Text m_PriceText;
    //상품이름
    public Text m_ItemNameText;
    //상품설명
    public Text m_ItemDescText;

    public GameObject m_IconCha;
    public GameObject m_IconLadder;
    public GameObject m_IconWing;
    public GameObject m_IconRocket;

    public Image m_NormalBG;
    public Image m_NormalItemBG;
    public Image m_NormalFontBG;
    public Image m_MaxBG;
    public Image m_MaxItemBG;
    public Image m_MaxFontBG;

    //배열 인덱스
    int m_Index = 0;
    //데이터
    ItemShopData m_Data = null;

    //초기화
    public void SetMarketPrefab(ItemShopData data_)
    {
        // Kept for Click, which reads Name, isBuy, Price, NameSQ, ValueType and ValueCount from
        // it.
        m_Data = data_;
        //가격 지정
        m_PriceText.text = data_.Price.ToString("N0");
        //상품 이름 지정

        int index = int.Parse(m_Data.DescSQ);

        // 패시브 증가일 경우
        string name = "";
        string desc = "";
        // PASSIVE_PLUS passes ValueCount into the sheet text lookup for both name and description;
        // other items look up the description by the parsed DescSQ number and the name by NameSQ.
        if (m_Data.ValueType == "PASSIVE_PLUS")
        {
            name = DataManager.GetInstance.GetSheetText(data_.NameSQ, m_Data.ValueCount.ToString());
            desc = DataManager.GetInstance.GetSheetText(m_Data.DescSQ, m_Data.ValueCount.ToString());
        }
        else
        {
            desc = DataManager.GetInstance.GetSheetText(index);
            name = DataManager.GetInstance.GetSheetText(data_.NameSQ);
        }

        m_ItemNameText.text = name;
        //상품 설명 지정
        m_ItemDescText.text = desc;

        // 아이템 아이콘 종류에 맞게 수정
        switch (data_.ResourceID)
        {
            // An unknown ResourceID turns on no icon.
            case "ICON_CHA":
                m_IconCha.SetActive(true);
                break;

            case "ICON_LADDER":
                m_IconLadder.SetActive(true);
                break;

            case "ICON_ROCKET":
                m_IconRocket.SetActive(true);
                break;

            case "ICON_WING":
                m_IconWing.SetActive(true);
                break;
        }

        // 강화한 블럭 최초에 강화중이던 경우
        if(m_Data.Name == "ITEM_08")
        {
            // Only ITEM_08 has a MAX state: once isBuy is set, the normal backgrounds are swapped
            // for the max ones and the price reads MAX instead of a number.
            if (m_Data.isBuy)
            {
                m_NormalBG.gameObject.SetActive(false);
                m_NormalItemBG.gameObject.SetActive(false);
                m_NormalFontBG.gameObject.SetActive(false);

                m_MaxBG.gameObject.SetActive(true);
                m_MaxItemBG.gameObject.SetActive(true);
                m_MaxFontBG.gameObject.SetActive(true);

                m_PriceText.text = "MAX";
            }
        }
    }

    // 프리팹 버튼 클릭시 구매설명 나오는 함수
    public void Click()
    {
        RPGSoundManager.Instance.PlayUISound(1);

        // 강화블럭 이미 최대일 경우
        if (m_Data.Name == "ITEM_08")
        {
            // Matches the MAX display: a bought ITEM_08 does nothing after the click sound.
            if (m_Data.isBuy)
            {
                return;
            }
        }

        // 재화보다 가격이 비쌀경우
        if (m_Data.Price > DataManager.GetInstance.m_UserData.m_Gold)
        {
            // Example: Price 1,500 with 1,200 gold shows sheet text 602 and stops; gold equal to
            // the price passes.
            UIManager.GetInstance.m_Message.Open(DataManager.GetInstance.GetSheetText(602));
            return;
        }

        //호출 인자 데이터 넣기
        Dictionary<string, object> param = new Dictionary<string, object>();

        // int.Parse runs before the branch, so NameSQ must be numeric even for PASSIVE_PLUS items.
        int index = int.Parse(m_Data.NameSQ);
        string name = "";

        // 패시브 증가일 경우
        if (m_Data.ValueType == "PASSIVE_PLUS")
        {
            name = DataManager.GetInstance.GetSheetText(m_Data.NameSQ, m_Data.ValueCount.ToString());
        }
        else
        {
            name = DataManager.GetInstance.GetSheetText(index);
        }

        // The popup receives the display name, the state key charcountbuy and the item data
        // itself.
        param.Add("str", name);
        param.Add("state", "charcountbuy");
        param.Add("data", m_Data);

        UIManager.GetInstance.m_PauseMessage.Open(param);
        UIManager.GetInstance.m_Market.SetItemDesc(name);
    }
}
