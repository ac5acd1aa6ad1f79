/*
 * Quest list screen. Open closes the market and option panels, gathers the quests that
 * DataManager.QuestCheck accepts and whose reward is not yet claimed, and builds one ClearPrefab
 * row per quest in a scroll panel sized to fit them. Close and ScrollRefresh destroy the rows and
 * clear both lists; ScrollRefresh then rebuilds from current data, which is how a claimed quest
 * leaves the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Clear : MonoBehaviour
{
    [Tooltip("퀘스트 스크롤 담는 포지션")]
    public ScrollRect m_ScrollParent;
    [Tooltip("퀘스트 스크롤")]
    public RectTransform m_scrollPanel;

    /// <summary>
    /// Rows made by SetFeatInfo; Close and ScrollRefresh clear them together with m_Questdata.
    /// </summary>
    List<GameObject> m_PrefabList = new List<GameObject>();

    List<QuestData> m_Questdata = new List<QuestData>();

    public void Open()
    {
        this.gameObject.SetActive(true);

        UIManager.GetInstance.m_Market.Close();
        UIManager.GetInstance.m_Option.Close();

        SetQuestData();
        SetFeatInfo();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);

        // 생성된 프리팹 모두 제거
        for (int i = 0; i < m_PrefabList.Count; i++)
        {
            Destroy(m_PrefabList[i]);
        }

        m_PrefabList.Clear();
        m_Questdata.Clear();
    }

    // 데이터 갱신후 스크롤 다시 쓰기
    public void ScrollRefresh()
    {
        // 생성된 프리팹 모두 제거
        for (int i = 0; i < m_PrefabList.Count; i++)
        {
            Destroy(m_PrefabList[i]);
        }

        m_PrefabList.Clear();
        m_Questdata.Clear();

        SetQuestData();
        SetFeatInfo();
    }

    // 보여줄 퀘스트리스트 설정
    void SetQuestData()
    {
        List<QuestData> data = DataManager.GetInstance.m_QuestDataList;

        for (int i = 0; i < data.Count; i++)
        {
            bool retBool = DataManager.GetInstance.QuestCheck(data[i]);

            if (retBool)
            {
                // Claimed GETREWARD quests are left out; since nothing here clears m_Questdata, a
                // call without the clearing in Close or ScrollRefresh would add duplicates.
                if(data[i].ClearType != EnumKind.QuestClearType.GETREWARD)
                    m_Questdata.Add(data[i]);
            }
        }
    }

    public void SetFeatInfo()
    {
        // 보여줄 숫자
        int count = m_Questdata.Count;

        //퀘스트 프리팹
        GameObject m_ClearPrefab = Resources.Load("Prefab/UI/ClearPrefab") as GameObject;
        // The prefab's RectTransform height sets both the panel height and the row spacing; with
        // no quests the panel height is 0 and no rows are made.
        RectTransform rect = m_ClearPrefab.GetComponent<RectTransform>();

        //프리팹 높이 * 보여줄 퀘스트 개수 = 스크롤 Panel 높이
        float panelheight = rect.sizeDelta.y * (count);

        //스크롤 panel 크기에 걸맞게 사이즈 증가
        Vector2 sizedelta = m_scrollPanel.sizeDelta;
        sizedelta.y = panelheight;
        m_scrollPanel.sizeDelta = sizedelta;

        // Example: rows 100 high and 4 quests give a 400 panel placed at y -200, with rows at 150,
        // 50, -50 and -150.
        m_scrollPanel.localPosition = new Vector3(0, -(sizedelta.y / 2), 0);

        //프리팹 처음 위치 지정
        Vector3 pos = new Vector3(0, sizedelta.y / 2, 0);
        pos.y -= rect.sizeDelta.y / 2;

        //보여줄 퀘스트 만큼 프리팹 생성
        for (int i = 0; i < count; ++i)
        {
            // Each row's SetClearPrefab may change its quest's ClearType and store it in
            // DataManager, so the save after this loop keeps those changes.
            GameObject obj = Instantiate<GameObject>(m_ClearPrefab);
            obj.transform.SetParent(m_scrollPanel.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = pos;
            pos.y -= rect.sizeDelta.y;
            //퀘스트 데이터에 알맞게 값 넣기
            obj.GetComponent<ClearPrefab>().SetClearPrefab(m_Questdata[i]);
            m_PrefabList.Add(obj);
        }

        // 현재 텍스트값 갱신후 모두 저장
        DataManager.GetInstance.QuestSave();
    }
}
