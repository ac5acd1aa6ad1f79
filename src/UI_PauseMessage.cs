/*
 * Shows a purchase confirmation built from a parameter dictionary and keeps that dictionary until
 * OK. Open needs "str", plus either "buycoin" or an ItemShopData under "data" for the price, and
 * OkClick branches on "state". For a shop item, ItemBuy takes the price from the gold, adds it to
 * the spent total and grants the item. It then saves the shop list and the profile, and refreshes
 * the market and the gold display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The confirm dialog for a purchase: "charbuy" buys the character shown on the main screen,
/// "charcountbuy" buys the shop item in "data".
/// </summary>
public class UI_PauseMessage : MonoBehaviour
{
    [Tooltip("메세지 텍스트")]
    public Text m_MessageText;
    [Tooltip("가격 텍스트")]
    public Text m_PriceText;
    [Tooltip("확인 버튼")]
    public Button m_OkBtn;
    [Tooltip("취소 버튼")]
    public Button m_CancelBtn;

    Dictionary<string, object> m_Param;

    public void Open(Dictionary<string, object> param_)
    {
        m_Param = param_;
        m_MessageText.text = param_["str"].ToString();

        // "buycoin" wins when present, as text or a number: "1500" shows as 1,500, since N0 groups
        // digits by the current culture.
        int price_ = param_.ContainsKey("buycoin") ? int.Parse(param_["buycoin"].ToString()) : (param_["data"] as ItemShopData).Price;
        m_PriceText.text = price_.ToString("N0");

        gameObject.SetActive(true);
    }

    public void OkClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eSoundUI.Confirm);
        Close();

        // An unknown state only closes the dialog.
        switch (m_Param["state"].ToString())
        {
            case "charbuy":
                UIManager.GetInstance.m_Main.CharacterBuy();
                DataManager.GetInstance.m_UserData.Save();
                break;

            case "charcountbuy":
                ItemBuy(m_Param["data"] as ItemShopData);
                break;
        }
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

    // 부스터는 갯수 증가, 그 외 아이템은 한 번만 구매
    void ItemBuy(ItemShopData data_)
    {
        UserData user_ = DataManager.GetInstance.m_UserData;
        user_.m_Gold -= data_.Price;
        user_.m_UseGold += data_.Price;

        // For example, ICON_WING with a ValueCount of 3 raises 2 wings to 5.
        switch (data_.ResourceID)
        {
            case "ICON_WING":
                user_.m_WingCount += data_.ValueCount;
                break;
            case "ICON_ROCKET":
                user_.m_RocketCount += data_.ValueCount;
                break;
            case "ICON_LADDER":
                user_.m_LadderCount += data_.ValueCount;
                break;
            default:
                data_.isBuy = true;
                DataManager.GetInstance.SetItemShopData(data_);
                break;
        }

        // The shop save and the profile save come before the market list, the icons and the gold
        // display are rebuilt from the changed data.
        DataManager.GetInstance.ItemSave();
        user_.Save();

        UIManager.GetInstance.m_Market.SetList(EnumKind.MarketState.MARKET);
        UIManager.GetInstance.m_Market.IconRefresh();
        UIManager.GetInstance.m_Main.RefreshGold();
    }
}
