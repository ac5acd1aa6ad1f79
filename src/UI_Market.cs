/*
 * Runs the shop panel with three tabs that each rebuild a scrolling list of prefab rows: items
 * from DataManager's shop list, in-app products from the SA.Android billing inventory, and ten
 * generated app entries. Every tab switch destroys the previously spawned rows through
 * PrefabListClear, then SetList sizes m_ScrollPanel to row count times row height and stacks the
 * new rows from the top down. Opening the panel closes the clear and option panels, selects the
 * item tab and refreshes item counts on the main and game over screens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SA.Android.Vending.Billing;

/// <summary>
/// 상점UI
/// </summary>
public class UI_Market : MonoBehaviour
{
    [Tooltip("스크롤 객체")]
    public ScrollRect m_ScrollParent;
    [Tooltip("스크롤 하위객체")]
    public RectTransform m_ScrollPanel;
    [Tooltip("나가기 버튼")]
    public Button m_ExitBtn;
    [Tooltip("상점일시 버튼 이미지")]
    public Image m_MarketOnImg;
    [Tooltip("상점 아닐시 버튼 이미지")]
    public Image m_MarketOffImg;
    [Tooltip("코인상점일시 버튼 이미지")]
    public Image m_CoinOnImg;
    [Tooltip("코인상점 아닐시 버튼 이미지")]
    public Image m_CoinOffImg;
    
    /// <summary>
    /// Rows spawned by the current tab; PrefabListClear destroys and empties it before each
    /// rebuild.
    /// </summary>
    public List<GameObject> m_PrefabList = new List<GameObject>();
    /// <summary>
    /// Result buffer for MarketList; it is cleared and refilled on each call, so every caller gets
    /// this same list instance.
    /// </summary>
    public List<ItemShopData> m_ItemList = new List<ItemShopData>();

    public void Open()
    {
        UIManager.GetInstance.m_Clear.Close();
        UIManager.GetInstance.m_Option.Close();

        gameObject.SetActive(true);
        // Selects the item tab, which also plays the click sound and builds the item rows.
        MarketClick();
        IconRefresh();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 상점 버튼 클릭이벤트
    /// </summary>
    public void MarketClick()
    {        
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        // Swaps the tab images so the item tab shows as on and the coin tab as off.
        m_MarketOffImg.gameObject.SetActive(false);
        m_CoinOnImg.gameObject.SetActive(false);
        
        m_MarketOnImg.gameObject.SetActive(true);
        m_CoinOffImg.gameObject.SetActive(true);
        PrefabListClear();
        SetList(EnumKind.MarketState.MARKET);
    }

    /// <summary>
    /// 코인 버튼 클릭이벤트
    /// </summary>
    public void CoinClick()
    {
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        m_MarketOffImg.gameObject.SetActive(true);
        m_CoinOnImg.gameObject.SetActive(true);
        m_MarketOnImg.gameObject.SetActive(false);
        m_CoinOffImg.gameObject.SetActive(false);

        PrefabListClear();
        SetList(EnumKind.MarketState.COIN);
    }

    /// <summary>
    /// 추천 버튼 클릭이벤트
    /// </summary>
    public void AppClick()
    {
        // Rebuilds the list for the app tab without changing either tab's images.
        RPGSoundManager.Instance.PlayUISound((int)RPGSoundManager.eUIValue.OPENCLOSE);
        PrefabListClear();
        SetList(EnumKind.MarketState.APP);
    }

    /// <summary>
    /// 상점리스트
    /// </summary>
    public List<ItemShopData> MarketList()
    {
        // Keeps items that pass DataManager.ItemShopCheck and are not yet bought; an already
        // bought item is still kept when its Name is exactly "ITEM_08".
        if (m_ItemList.Count > 0)
        {
            m_ItemList.Clear();
        }

        List<ItemShopData> tempList = DataManager.GetInstance.m_ItemShopList;
        for (int i = 0; i < tempList.Count; i++)
        {
            bool isCheck = DataManager.GetInstance.ItemShopCheck(tempList[i]);
            if (isCheck)
            {
                if (!tempList[i].isBuy)
                {
                    m_ItemList.Add(tempList[i]);
                }
                else if (tempList[i].Name.Equals("ITEM_08"))
                {
                    m_ItemList.Add(tempList[i]);
                }
            }
        }
        return m_ItemList;
    }

    /// <summary>
    /// prefab 리스트 세팅
    /// </summary>
    public void SetList(EnumKind.MarketState state_)
    {
        // Clears any rows still present, so SetList can also be called on its own.
        if (m_PrefabList.Count > 0)
        {
            PrefabListClear();
        }

        switch (state_)
        {
            case EnumKind.MarketState.MARKET:
                {
                    List<ItemShopData> tempList = MarketList();
                    int count = tempList.Count;
                    // The prefab is loaded from Resources to read its row height, and instances
                    // are made from it below.
                    GameObject tempPrefab = Resources.Load("Prefab/UI/MarketPrefab") as GameObject;
                    RectTransform prefabRect = tempPrefab.GetComponent<RectTransform>();
                    // Worked example: 5 items with a 200-unit row give a 1000-unit panel placed at
                    // y -500; the first row centre is 500 - 100 = 400, then 200, 0, -200 and -400,
                    // each one row height lower.
                    float height = prefabRect.sizeDelta.y * count;
                    Vector2 scrollRect = m_ScrollPanel.sizeDelta;
                    scrollRect.y = height;
                    m_ScrollPanel.sizeDelta = scrollRect;
                    m_ScrollPanel.localPosition = new Vector3(0, -(scrollRect.y / 2), 0);

                    Vector3 startPos = new Vector3(0, scrollRect.y / 2, 0);
                    startPos.y -= prefabRect.sizeDelta.y / 2;
                    for (int i = 0; i < count; i++)
                    {
                        GameObject prefabObject = Instantiate(tempPrefab);
                        prefabObject.transform.SetParent(m_ScrollPanel.transform);
                        prefabObject.transform.localScale = Vector3.one;
                        prefabObject.transform.localPosition = startPos;
                        startPos.y -= prefabRect.sizeDelta.y;

                        // Each row receives its ItemShopData and is tracked for the next clear.
                        prefabObject.GetComponent<MarketPrefab>().SetMarketPrefab(tempList[i]);
                        m_PrefabList.Add(prefabObject);
                    }
                }
                break;

            case EnumKind.MarketState.COIN:
                {
                    InAppShopSetting();
                }
                break;

            case EnumKind.MarketState.APP:
                {
                    // The app tab fills ten entries named "0__NAME" to "9__NAME" with values 0 to
                    // 9 instead of reading stored data.
                    List<AppPrefabData> tempList = new List<AppPrefabData>();
                    for (int i = 0; i < 10; i++)
                    {
                        AppPrefabData appData = new AppPrefabData();
                        appData.m_Name = i + "__NAME";
                        appData.m_Value = i;
                        appData.m_StrValue = i.ToString();
                        tempList.Add(appData);
                    }

                    int count = tempList.Count;
                    GameObject tempPrefab = Resources.Load("Prefab/UI/AppPrefab") as GameObject;
                    RectTransform prefabRect = tempPrefab.GetComponent<RectTransform>();
                    float height = prefabRect.sizeDelta.y * count;
                    Vector2 scrollRect = m_ScrollPanel.sizeDelta;
                    scrollRect.y = height;
                    m_ScrollPanel.sizeDelta = scrollRect;
                    m_ScrollPanel.localPosition = new Vector3(0, -(scrollRect.y / 2), 0);

                    Vector3 startPos = new Vector3(0, scrollRect.y / 2, 0);
                    startPos.y -= prefabRect.sizeDelta.y / 2;
                    for (int i = 0; i < count; i++)
                    {
                        GameObject prefabObject = Instantiate(tempPrefab);
                        prefabObject.transform.SetParent(m_ScrollPanel.transform);
                        prefabObject.transform.localScale = Vector3.one;
                        prefabObject.transform.localPosition = startPos;
                        startPos.y -= prefabRect.sizeDelta.y;

                        prefabObject.GetComponent<AppPrefab>().SetAppPrefab(tempList[i].m_Name, tempList[i].m_Value, tempList[i].m_StrValue);
                        m_PrefabList.Add(prefabObject);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 아이템설명 UI에 세팅 없어도됨
    /// </summary>
    public void SetItemDesc(string desc_)
    {
    }

    /// <summary>
    /// 상점리스트 클리어
    /// </summary>
    private void PrefabListClear()
    {
        // Unity's Destroy takes effect at the end of the frame, but the list is emptied now so new
        // rows are tracked on their own.
        if (m_PrefabList.Count > 0)
        {
            for (int i = 0; i < m_PrefabList.Count; i++)
            {
                Destroy(m_PrefabList[i]);
            }
            m_PrefabList.Clear();
        }
    }

    /// <summary>
    /// 구매시 갯수 갱신
    /// </summary>
    public void IconRefresh()
    {
        // Pushes refreshed item counts to both the main menu and the game over panel.
        UIManager.GetInstance.m_Main.IconRefresh();
        UIManager.GetInstance.m_GameOver.IconRefresh();
    }

    public void InAppShopSetting()
    {
        // Panel height is sized for count rows (3); rows are then placed one per inventory
        // product, one row height apart, starting from the top of that height.
        int count = 3;
        int curCount = 0;
        GameObject tempPrefab = Resources.Load("Prefab/UI/CoinPrefab") as GameObject;
        RectTransform prefabRect = tempPrefab.GetComponent<RectTransform>();
        float height = prefabRect.sizeDelta.y * count;
        Vector2 scrollRect = m_ScrollPanel.sizeDelta;
        scrollRect.y = height;
        m_ScrollPanel.sizeDelta = scrollRect;
        m_ScrollPanel.localPosition = new Vector3(0, -(scrollRect.y / 2), 0);

        Vector3 startPos = new Vector3(0, scrollRect.y / 2, 0);
        startPos.y -= prefabRect.sizeDelta.y / 2;

        // Each product in AN_Billing.Inventory.Products gets a row; an empty inventory leaves the
        // panel sized but with no rows.
        foreach (AN_Product product in AN_Billing.Inventory.Products)
        {
            GameObject prefabObject = Instantiate(tempPrefab);
            prefabObject.transform.SetParent(m_ScrollPanel.transform);
            prefabObject.transform.localScale = Vector3.one;
            prefabObject.transform.localPosition = startPos;
            startPos.y -= prefabRect.sizeDelta.y;

            prefabObject.GetComponent<CoinPrefab>().SetCoinPrefab(product);
            m_PrefabList.Add(prefabObject);
            curCount++;
        }
    }
}
