/*
 * Runs one play session of a tapping road game. CreateCharacter and GameStartSetting spend the
 * chosen boosters and lay RoadCount blocks, GameStart arms the first touch, and Update then moves
 * the character one block per 1/Speed seconds. Blocks live in m_RoadList with the character's
 * block at m_Current; each recycled front block is laid again at the end, so the list keeps
 * RoadCount blocks. Five distinct non-coin pickups make a fever stretch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RPG;

/// <summary>
/// The scene's entry and the run. Start loads the data and opens the logo. A run lays the road,
/// waits for the first touch, then walks the character from block to block; a tap slides the next
/// control block, and reaching a control block that is still off the line ends the run.
/// </summary>
public class GameManager : MonoBehaviour
{
    static GameManager MyInstance;
    public static GameManager GetInstance { get { return MyInstance; } }

    [Tooltip("저장 데이터 무시하고 시트 기본값으로 시작")]
    public bool m_CashData = false;

    [Tooltip("날개 사용")]
    public bool m_WingUse;
    [Tooltip("로켓 사용")]
    public bool m_RocketUse;
    [Tooltip("사다리 사용")]
    public bool m_LadderUse;

    // 선택한 캐릭터 인덱스, -1이면 처음 보유한 캐릭터
    int m_CharIndex = -1;
    /// <summary>
    /// Made by CreateCharacter, which must run before GameStartSetting because that method moves
    /// this object onto the first block.
    /// </summary>
    GameObject m_Character;

    // 깔려 있는 블럭, m_Current가 캐릭터가 서 있는 블럭
    List<Object_Road> m_RoadList = new List<Object_Road>();
    /// <summary>
    /// Each item object is keyed by the block it lies on, so recycling or stepping on that block
    /// can find and destroy it.
    /// </summary>
    Dictionary<Object_Road, GameObject> m_ItemObjList = new Dictionary<Object_Road, GameObject>();
    List<string> m_BonusList = new List<string>();
    /// <summary>
    /// m_Current is at most 1 after each arrival, m_NextIndex keeps climbing for every block laid,
    /// and m_MoveTime is the fraction, 0 up to 1, of the way to the next block.
    /// </summary>
    int m_Current;
    int m_NextIndex;
    float m_MoveTime;

    // 날개, 로켓으로 넘을 남은 블럭 수와 사다리
    int m_FlyCount;
    bool m_Ladder;

    bool m_IsReady;
    bool m_IsPlay;

    void Awake()
    {
        MyInstance = this;
    }

    void Start()
    {
        DataManager.GetInstance.Init();
        DataManager.GetInstance.DataLoad();
        UIManager.GetInstance.m_Logo.Open();
    }

    // The time played since the start is added to the stored total.
    void OnApplicationQuit()
    {
        DataManager.GetInstance.m_PlayTime = (long)Time.realtimeSinceStartup;
        DataManager.GetInstance.PlayTimeSave();
        DataManager.GetInstance.m_UserData.m_PlayTime = DataManager.GetInstance.m_PlayTime;
    }

    public void SetCharName(int index_)
    {
        m_CharIndex = index_;
    }

    public void CreateCharacter()
    {
        List<CharData> list_ = DataManager.GetInstance.m_CharDataList;
        if (m_CharIndex < 0)
        {
            m_CharIndex = list_.FindIndex(each_ => each_.isBuy);
        }

        m_Character = Instantiate(Resources.Load("Prefab/Character/" + list_[m_CharIndex].ResourceID) as GameObject);
    }

    // 선택한 부스터를 쓰고 새 길을 깐다
    public void GameStartSetting()
    {
        UserData user_ = DataManager.GetInstance.m_UserData;
        GameData data_ = DataManager.GetInstance.m_GameData;

        m_FlyCount = 0;
        m_Ladder = m_LadderUse;
        // Wing and rocket stack: with WingBlock 10 and RocketBlock 20, using both gives m_FlyCount
        // 30; the ladder is only a flag. Each used booster costs one of its count and adds one to
        // m_AccureItemUse.
        if (m_WingUse)
        {
            user_.m_WingCount--;
            user_.m_AccureItemUse++;
            m_FlyCount += data_.WingBlock;
        }
        if (m_RocketUse)
        {
            user_.m_RocketCount--;
            user_.m_AccureItemUse++;
            m_FlyCount += data_.RocketBlock;
        }
        if (m_LadderUse)
        {
            user_.m_LadderCount--;
            user_.m_AccureItemUse++;
        }
        m_WingUse = m_RocketUse = m_LadderUse = false;
        user_.Save();

        // 메인 화면의 선택 표시도 해제
        UI_Main main_ = UIManager.GetInstance.m_Main;
        main_.m_SelectWingImg.gameObject.SetActive(false);
        main_.m_SelectRocketImg.gameObject.SetActive(false);
        main_.m_SelectLadderImg.gameObject.SetActive(false);
        main_.m_WingImg.gameObject.SetActive(true);
        main_.m_RocketImg.gameObject.SetActive(true);
        main_.m_LadderImg.gameObject.SetActive(true);

        // m_RoadList is not cleared here; Release must have emptied it, or the new blocks are
        // added behind the old ones.
        m_Current = 0;
        m_NextIndex = 0;
        m_MoveTime = 0.0f;
        m_BonusList.Clear();
        GameObject prefab_ = Resources.Load("Prefab/Game/Road") as GameObject;
        for (int i = 0; i < data_.RoadCount; i++)
        {
            Object_Road road_ = Instantiate(prefab_).GetComponent<Object_Road>();
            road_.Init();
            LayBlock(road_);
        }
        m_Character.transform.position = m_RoadList[0].GetPosition();
    }

    // 블럭을 길 끝에 놓는다: 시작 블럭들은 일반, 그 뒤는 뽑은 패턴의 확률로 조작 블럭
    void LayBlock(Object_Road road_)
    {
        DataManager dataManager_ = DataManager.GetInstance;
        Object_Road before_ = m_RoadList.Count > 0 ? m_RoadList[m_RoadList.Count - 1] : null;
        EnumKind.RoadDirect direct_ = (UnityEngine.Random.Range(0, 2) == 0) ? EnumKind.RoadDirect.LEFT : EnumKind.RoadDirect.RIGHT;
        // The first StartBlock blocks are never control blocks; after that Range(0, 100) gives 0
        // to 99, so a ControlRate of 30 makes about 30 in 100 blocks control blocks.
        bool control_ = m_NextIndex >= dataManager_.m_GameData.StartBlock
            && UnityEngine.Random.Range(0, 100) < dataManager_.GetPatternDataTwo().ControlRate;

        road_.SetObject(m_NextIndex, direct_, before_, m_NextIndex, control_);
        m_RoadList.Add(road_);

        // Items go only on normal blocks past the start stretch, at most one each, parented one
        // unit up so they move with the block; a null draw leaves it empty.
        if (!control_ && m_NextIndex >= dataManager_.m_GameData.StartBlock)
        {
            ItemData item_ = dataManager_.GetItemDataTwo();
            if (item_ != null)
            {
                GameObject obj_ = Instantiate(Resources.Load("Prefab/Item/" + item_.Name) as GameObject);
                obj_.transform.SetParent(road_.transform);
                obj_.transform.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
                m_ItemObjList[road_] = obj_;
            }
        }
        m_NextIndex++;
    }

    // 첫 터치를 기다린다
    public void GameStart()
    {
        UI_Game game_ = UIManager.GetInstance.m_Game;
        game_.m_TouchToStart1.gameObject.SetActive(true);
        game_.m_TouchToStart2.gameObject.SetActive(true);
        game_.m_GameStartBtn.gameObject.SetActive(true);
        m_IsReady = true;
        m_IsPlay = false;
    }

    void Update()
    {
        if ((!m_IsReady && !m_IsPlay) || Time.timeScale == 0.0f) return;

        if (Input.GetMouseButtonDown(0))
        {
            if (m_IsReady)
            {
                m_IsReady = false;
                m_IsPlay = true;
                UIManager.GetInstance.m_Game.GameStart();
            }
            else
            {
                // Screen.width / 2 is integer division: on a 1080-wide screen a press at x 539
                // slides left and at 540 right.
                Slide(Input.mousePosition.x < Screen.width / 2 ? EnumKind.CBlockNormalize.LEFT : EnumKind.CBlockNormalize.RIGHT);
            }
        }

        if (!m_IsPlay) return;

        // At Speed 4 and 60 frames a second, m_MoveTime gains 1/15 a frame, one arrival per 15
        // frames; the loop also handles several arrivals in a long frame.
        m_MoveTime += Time.deltaTime * DataManager.GetInstance.m_GameData.Speed;
        while (m_IsPlay && m_MoveTime >= 1.0f)
        {
            m_MoveTime -= 1.0f;
            Arrive();
        }

        if (m_IsPlay)
        {
            // m_Current + 1 must exist: after Arrive m_Current is at most 1, so the road needs
            // RoadCount of at least 3.
            m_Character.transform.position = Vector3.Lerp(m_RoadList[m_Current].GetPosition(), m_RoadList[m_Current + 1].GetPosition(), m_MoveTime);
        }
    }

    // 앞에서 가장 가까운, 아직 맞지 않은 조작 블럭을 민다
    void Slide(EnumKind.CBlockNormalize normalize_)
    {
        for (int i = m_Current + 1; i < m_RoadList.Count; i++)
        {
            if (m_RoadList[i].m_isControl)
            {
                // Only the nearest control block ahead is tried; the return means a tap never
                // reaches a later one, and the count rises only when Move reports success.
                if (m_RoadList[i].Move(normalize_))
                {
                    UIManager.GetInstance.m_Game.BlockCountUp();
                }
                return;
            }
        }
    }

    // 캐릭터가 다음 블럭에 도착
    void Arrive()
    {
        m_Current++;
        Object_Road road_ = m_RoadList[m_Current];

        if (road_.m_isControl)
        {
            // Flying, then a ladder, pass a control block by lining it up, the ladder being used
            // up once. Otherwise the run ends and the return leaves the road in place for the
            // game-over window.
            if (m_FlyCount > 0)
            {
                road_.AutoMove();
            }
            else if (m_Ladder)
            {
                m_Ladder = false;
                road_.AutoMove();
                road_.m_LadderObj.SetActive(true);
                road_.PlayLadderSound();
            }
            else
            {
                m_IsPlay = false;
                UI_Game game_ = UIManager.GetInstance.m_Game;
                UIManager.GetInstance.m_GameOver.Open(game_.m_ControlCount, game_.m_GetGold);
                return;
            }
        }

        // The fly count falls on every arrival, not just control ones, so a count of 30 covers the
        // next 30 blocks.
        if (m_FlyCount > 0)
        {
            m_FlyCount--;
        }

        TakeItem(road_);

        if (road_.m_FeverLastTarget)
        {
            m_BonusList.Clear();
            UIManager.GetInstance.m_Game.BonusRelease();
        }

        // 지나간 블럭은 길 끝에 다시 깐다
        if (m_Current >= 2)
        {
            // Removing the front block and decrementing m_Current keeps the character at index 1;
            // the old block loses its item, is released and is laid at the end with a new index.
            Object_Road old_ = m_RoadList[0];
            m_RoadList.RemoveAt(0);
            m_Current--;
            if (m_ItemObjList.ContainsKey(old_))
            {
                Destroy(m_ItemObjList[old_]);
                m_ItemObjList.Remove(old_);
            }
            old_.Release();
            LayBlock(old_);
        }
    }

    void TakeItem(Object_Road road_)
    {
        GameObject obj_;
        if (!m_ItemObjList.TryGetValue(road_, out obj_)) return;

        m_ItemObjList.Remove(road_);
        ItemData item_ = DataManager.GetInstance.GetItemData(obj_.name);
        Destroy(obj_);

        if (item_.Name == "coin")
        {
            UIManager.GetInstance.m_Game.GoldCountUp();
            return;
        }

        UIManager.GetInstance.m_Game.GetBonus(item_.Name);
        // A repeated name is ignored, so five different names, not five pickups, start a fever.
        if (!m_BonusList.Contains(item_.Name))
        {
            m_BonusList.Add(item_.Name);
        }

        // BONUS 다섯 글자: 앞의 블럭들을 맞춰 보너스 구간을 만든다
        if (m_BonusList.Count == 5)
        {
            m_BonusList.Clear();
            UIManager.GetInstance.m_Game.BonusEffectActive(true);
            // The fever range is clamped to the laid road: with m_Current 1, FeverBlock 10 and
            // RoadCount 8, last_ is min(11, 7) = 7.
            int last_ = Math.Min(m_Current + DataManager.GetInstance.m_GameData.FeverBlock, m_RoadList.Count - 1);
            for (int i = m_Current + 1; i <= last_; i++)
            {
                if (m_RoadList[i].m_isControl)
                {
                    m_RoadList[i].AutoMove();
                }
            }
            // Control blocks inside the range are lined up at once, and marking its end lets
            // Arrive close the fever on reaching it.
            m_RoadList[last_].m_FeverLastTarget = true;
        }
    }

    // 게임 정리: 블럭, 아이템, 캐릭터를 모두 없앤다
    public void Release()
    {
        m_IsReady = false;
        m_IsPlay = false;
        foreach (Object_Road road_ in m_RoadList)
        {
            road_.Release();
            Destroy(road_.gameObject);
        }
        m_RoadList.Clear();
        m_ItemObjList.Clear();
        m_BonusList.Clear();

        if (m_Character != null)
        {
            Destroy(m_Character);
            m_Character = null;
        }
    }

    public void SaveCloudData()
    {
        DataManager.GetInstance.m_UserData.Save();
        DataManager.GetInstance.ItemSave();
        DataManager.GetInstance.CharSave();
        DataManager.GetInstance.QuestSave();
    }
}
