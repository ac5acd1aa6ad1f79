/*
 * A lazily created singleton loads every JSON table under Resources/GameData/json into a
 * dictionary keyed by asset name, then builds typed lists from the tables it knows. Init must run
 * first, because the random pickers depend on maximum values it computes after the lists are
 * filled. DataLoad then overlays saved progress from HPlayerPrefs onto the shop, character and
 * quest lists, matching rows by index. When no save exists, or GameManager.m_CashData is set, it
 * writes the current list state instead. Sound flags and play time are kept in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RPG;
using RPG.AntiVariable;
using RPGCommon;


public class DataManager {
    public enum eTextType {
        None,
        KOR, 
        ENG,
        JP
    }

    static DataManager MyInstance;
    /// <summary>
    /// Creates the instance on first read without calling Init, so callers still have to call Init
    /// once before using any table.
    /// </summary>
    public static DataManager GetInstance {
        get {
            if(MyInstance == null) {
                MyInstance = new DataManager();
            }

            return MyInstance;
        }
    }

    /// <summary>
    /// Maps each asset name to the ArrayList returned by RPGDefine.JsonToArray. GetData and
    /// GetSheetText read its rows as Dictionary&lt;string, object&gt;.
    /// </summary>
    private Dictionary<string, object> m_InfoObject = new Dictionary<string, object>();
    public GameData m_GameData;

    /// <summary>
    /// Rows of the XC_TEXT table. GetSheetText reads an INDEX column and a column named after the
    /// current eTextType, such as KOR or ENG.
    /// </summary>
    private ArrayList m_textList;

    public List<PatternData> m_PatternList = new List<PatternData>();
    public List<ItemData> m_ItemList = new List<ItemData>();
    public List<ItemShopData> m_ItemShopList = new List<ItemShopData>();
    public List<QuestData> m_QuestDataList = new List<QuestData>();
    public List<CharData> m_CharDataList = new List<CharData>();
    public List<InAppData> m_InAppDataList = new List<InAppData>();
    public List<AdverData> m_AdverDataList = new List<AdverData>();

    /// <summary>
    /// Highest ControlRate plus one. GetPatternData uses it as the exclusive bound of Random.Range,
    /// so the top rate itself can be drawn.
    /// </summary>
    private int m_MaxPatternNum;
    /// <summary>
    /// Highest item Persent. GetItemData uses it both as a percent chance and as the inclusive
    /// range of the second roll.
    /// </summary>
    public int m_MaxItemPersent;

    public UserData m_UserData;

    public eTextType textType = eTextType.KOR;
    public bool m_IsSound;
    public bool m_isBgm;
    public long m_PlayTime;

    /// <summary>
    /// Holds the price parsed by the most recent CharacterBuy call.
    /// </summary>
    private uint m_BuyCharCoin;

    public void Init() {
        // Each asset's name becomes its key in m_InfoObject. Dictionary.Add throws if two assets
        // share a name, and Init throws the same way if it is called a second time.
        UnityEngine.Object[] textasset = Resources.LoadAll("GameData/json");
        
        foreach(var each_asset_ in textasset) {
            TextAsset textTemp2 = each_asset_ as TextAsset;
            JSONObject jsonObj_ = new JSONObject(textTemp2.text);
            ArrayList arr_ = RPGDefine.JsonToArray(jsonObj_);

            m_InfoObject.Add(textTemp2.name, arr_);
        }
        
        // Every table is optional: a missing key leaves its field null or its list empty.
        if(m_InfoObject.ContainsKey("gamedata")) {
            m_GameData = new GameData(m_InfoObject["gamedata"]);
        }



        //==========================
        if(m_InfoObject.ContainsKey("itemdata")) {
            ArrayList array_ = m_InfoObject["itemdata"] as ArrayList;
            for (int i = 0; i < array_.Count; i++) {
                m_ItemList.Add(new ItemData(array_[i]));
            }
        }



        //==========================
        if(m_InfoObject.ContainsKey("Controlpatten")) {
            ArrayList array_ = m_InfoObject["Controlpatten"] as ArrayList;
            for (int i = 0; i < array_.Count; i++) {
                m_PatternList.Add(new PatternData(array_[i]));
            }
        }

        //==========================
        if (m_InfoObject.ContainsKey("itemshop")) {
            ArrayList array_ = m_InfoObject["itemshop"] as ArrayList;
            for (int i = 0; i < array_.Count; i++) {
                m_ItemShopList.Add(new ItemShopData(array_[i]));
            }
        }

        if(m_InfoObject.ContainsKey("questdata")) {
            ArrayList array_ = m_InfoObject["questdata"] as ArrayList;
            for(int i = 0 ; i < array_.Count; i++) {
                m_QuestDataList.Add(new QuestData(array_[i]));
            }
        }

        if(m_InfoObject.ContainsKey("chardata")) {
            ArrayList array_ = m_InfoObject["chardata"] as ArrayList;
            for(int i = 0 ; i < array_.Count; i++) {
                m_CharDataList.Add(new CharData(array_[i]));
            }
        }

        if (m_InfoObject.ContainsKey("inapp")) {
            ArrayList array_ = m_InfoObject["inapp"] as ArrayList;
            for (int i = 0; i < array_.Count; i++) {
                m_InAppDataList.Add(new InAppData(array_[i]));
            }
        }

        if (m_InfoObject.ContainsKey("Adverdata")) {
            ArrayList array_ = m_InfoObject["Adverdata"] as ArrayList;
            for (int i = 0; i < array_.Count; i++) {
                m_AdverDataList.Add(new AdverData(array_[i]));
            }
        }

        if(m_InfoObject.ContainsKey("XC_TEXT")) {
            m_textList = m_InfoObject["XC_TEXT"] as ArrayList;
        }

        // This has to come after the lists are built. On empty lists the two values would be 1 and
        // 0.
        m_MaxPatternNum = GetMaxPatternNum();
        m_MaxItemPersent = GetItemMaxPersent();

        // Flags are stored as bool.ToString strings ("True"/"False") and read back with
        // bool.Parse. On first run both default to true and are written out.
        if(PlayerPrefs.HasKey("issound")) {
            m_IsSound = bool.Parse(PlayerPrefs.GetString("issound"));
        }
        else {
            m_IsSound = true;
            PlayerPrefs.SetString("issound", m_IsSound.ToString());
        }

        if (PlayerPrefs.HasKey("isbgm")) {
            m_isBgm = bool.Parse(PlayerPrefs.GetString("isbgm"));
        }
        else {
            m_isBgm = true;
            PlayerPrefs.SetString("isbgm", m_isBgm.ToString());
        }

        PlayerPrefs.Save();

        // Rewrites both flags and immediately switches off effects or music in RPGSoundManager if
        // the stored flag is false.
        SaveOption();
    }

    /// <summary>
    /// Linear scan that returns the first row whose keyName value Equals id. Equals on object also
    /// compares types, so a string id only matches a string value. Indexing m_InfoObject directly
    /// throws KeyNotFoundException for an unknown sheet, unlike the overload below, which returns
    /// null.
    /// </summary>
    public Dictionary<string, object> GetData(string sheetName, string keyName, string id) {
        ArrayList array_ = (ArrayList)m_InfoObject[sheetName];
        foreach (Dictionary<string, object> eachDictionary_ in array_) {
            if(eachDictionary_[keyName].Equals(id)) {
                return eachDictionary_;
            }
        }
        return null;
    }

    public ArrayList GetData(string sheetName) {
        if(m_InfoObject.ContainsKey(sheetName)) {
            return (ArrayList)m_InfoObject[sheetName];
        }
        else {
            return null;
        }
    }

    /// <summary>
    /// Example: rates 10, 30 and 60 give 61.
    /// </summary>
    private int GetMaxPatternNum() {
        int max_ = 0;
        for(int i = 0; i < m_PatternList.Count; i++) {
            if(m_PatternList[i].ControlRate > max_) {
                max_ = m_PatternList[i].ControlRate;
            }
        }

        return max_ + 1;
    }

    private int GetItemMaxPersent() {
        int max_ = 0;
        for (int i = 0; i < m_ItemList.Count; i++) {
            if (m_ItemList[i].Persent > max_) {
                max_ = m_ItemList[i].Persent;
            }
        }

        return max_;
    }

    /// <summary>
    /// Draws a value from 0 to the highest rate inclusive and picks the ControlRate nearest to it.
    /// Because the test is a strict &lt;, a tie keeps the earlier pattern. Example: rates 10, 30
    /// and 60 with a draw of 42 give distances 32, 12 and 18, so rate 30 wins.
    /// </summary>
    public PatternData GetPatternData() {
        int rand_ = UnityEngine.Random.Range(0, m_MaxPatternNum);
        int oldAbs = int.MaxValue;
        int parternRate = 0;

        for (int i = 0; i < m_PatternList.Count; i++) {
            if (Abs(m_PatternList[i].ControlRate - rand_) < oldAbs) {
                oldAbs = Abs(m_PatternList[i].ControlRate - rand_);
                parternRate = m_PatternList[i].ControlRate;
            }
        }

        // Chooses uniformly among all patterns sharing the winning rate. m_PatternList must not be
        // empty, or the index below is out of range.
        List<PatternData> randomPattern = new List<PatternData>();
        for (int i = 0; i < m_PatternList.Count; i++) {
            if (parternRate == m_PatternList[i].ControlRate) {
                randomPattern.Add(m_PatternList[i]);
            }
        }

        return randomPattern[UnityEngine.Random.Range(0, randomPattern.Count)];
    }

    /// <summary>
    /// Rolls 0–99, and only a roll below m_MaxItemPersent goes on to a second roll from 0 to the
    /// max inclusive. That roll is matched to the nearest Persent. Example: with Persents 5 and 15,
    /// a first roll of 7 passes; a second roll of 12 gives distances 7 and 3, so Persent 15 is
    /// chosen.
    /// </summary>
    public ItemData GetItemData() {
        int rand_ = UnityEngine.Random.Range(0, 100);
        int oldAbs = int.MaxValue;
        int itemPer = 0;

        if(rand_ < m_MaxItemPersent) {
            int itemRand_ = UnityEngine.Random.Range(0, m_MaxItemPersent + 1);

            for (int i = 0; i < m_ItemList.Count; i++) {
                if (Abs(m_ItemList[i].Persent - itemRand_) < oldAbs) {
                    oldAbs = Abs(m_ItemList[i].Persent - itemRand_);
                    itemPer = m_ItemList[i].Persent;
                }
            }
        }
        
        // Returns the last item whose Persent equals itemPer. When the first roll fails, itemPer
        // stays 0, so the result is an item with Persent 0 if one exists, otherwise null.
        ItemData data = null;
        for (int i = 0; i < m_ItemList.Count; i++) {
            if (m_ItemList[i].Persent == itemPer) {
                data = m_ItemList[i];
            }
        }

        return  data;
    }

    public ItemData GetItemDataTwo() {
        // Range(0, 101) yields 0–100, so the `< 20` gate passes on 20 of 101 values. Every other
        // roll returns null.
        int rand_ = UnityEngine.Random.Range(0, 101);

        if(rand_ < 20) {
            int tempItSum = 0;

            for(int i = 0; i < m_ItemList.Count; i ++) {
                tempItSum += m_ItemList[i].Persent;
            }

            // Weighted pick: the first item whose running Persent sum reaches the roll wins.
            // Example: Persents 5 and 15 sum to 20, and the roll covers 0–20. Rolls 0–5 pick the
            // first item (6 values) and rolls 6–20 pick the second (15 values).
            int range_ = UnityEngine.Random.Range(0, tempItSum + 1);
            int itSum = 0;

            for(int i = 0; i < m_ItemList.Count; i++) {
                itSum += m_ItemList[i].Persent;

                if(itSum >= range_) {
                    return m_ItemList[i];
                }
            }

        }

        return null;
    }

    /// <summary>
    /// Uses the same weighted running-sum pick as GetItemDataTwo, applied to ControlRate and
    /// without a gate. It returns null only when the list is empty.
    /// </summary>
    public PatternData GetPatternDataTwo() {
        int tempPatterSum = 0;

        for (int i = 0; i < m_PatternList.Count; i++) {
            tempPatterSum += m_PatternList[i].ControlRate;
        }

        int range_ = UnityEngine.Random.Range(0, tempPatterSum+1);
        int patternSum = 0;

        for (int i = 0; i < m_PatternList.Count; i++) {
            patternSum += m_PatternList[i].ControlRate;

            if (patternSum >= range_) {
                return m_PatternList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Converts the object name through RPGDefine.ItemObjectNameToSheetName and returns the first
    /// item whose Name equals the result.
    /// </summary>
    public ItemData GetItemData(string name_) {
        for(int i = 0; i < m_ItemList.Count; i++) {
            if (RPGDefine.ItemObjectNameToSheetName(name_) == m_ItemList[i].Name) {
                return m_ItemList[i];
            }
        }

        return null;
    }

    private int Abs(int num_) {
        if(num_ < 0) {
            return -num_;
        }

        return num_;
    }

    /// <summary>
    /// Replaces every entry with a matching Name, not only the first; no match leaves the list
    /// unchanged. The change reaches storage only after QuestSave.
    /// </summary>
    public void SetQuestData(QuestData _data) {
        for (int i = 0; i < m_QuestDataList.Count; i++) {
            if(m_QuestDataList[i].Name.Equals(_data.Name)) {
                m_QuestDataList[i] = _data;
            }
        }
    }

    /// <summary>
    /// Same replace-by-Name rule for shop entries; persisting needs ItemSave.
    /// </summary>
    public void SetItemShopData(ItemShopData data_) {
        for (int i = 0; i < m_ItemShopList.Count; i++) {
            if (m_ItemShopList[i].Name.Equals(data_.Name)) {
                m_ItemShopList[i] = data_;
            }
        }
    }

    /// <summary>
    /// Despite the key name, this stores m_ItemShopList, with every field written as a string. The
    /// array is printed to a string first and stored as a string field under "itemdata", so the
    /// saved JSON nests an encoded array. ItemListLoad parses it in two steps for that reason.
    /// </summary>
    public void ItemSave() {
        string _itemListSaveKey = "itemdata";

        JSONObject jsonObj_ = new JSONObject();
        JSONObject itemArr_ = new JSONObject();

        for (int i = 0; i < m_ItemShopList.Count; i++) {
            JSONObject itemObj_ = new JSONObject();

            itemObj_.AddField("index", m_ItemShopList[i].Index.ToString());
            itemObj_.AddField("itemid", m_ItemShopList[i].Name.ToString());
            itemObj_.AddField("needitem", m_ItemShopList[i].NeedItem.ToString());
            itemObj_.AddField("itemtype", m_ItemShopList[i].ItemType.ToString());
            itemObj_.AddField("itemfunction", m_ItemShopList[i].ItemFunction.ToString());
            itemObj_.AddField("resourcesid", m_ItemShopList[i].ResourceID.ToString());
            itemObj_.AddField("buycoin", m_ItemShopList[i].Price.ToString());
            itemObj_.AddField("valuetype", m_ItemShopList[i].ValueType.ToString());
            itemObj_.AddField("valuecount", m_ItemShopList[i].ValueCount.ToString());
            itemObj_.AddField("valueterms", m_ItemShopList[i].ValueTerms.ToString());
            itemObj_.AddField("itemnamesq", m_ItemShopList[i].NameSQ.ToString());
            itemObj_.AddField("itemdescsq", m_ItemShopList[i].DescSQ.ToString());
            itemObj_.AddField("isbuy", m_ItemShopList[i].isBuy.ToString());
            
            itemArr_.Add(itemObj_);
        }

        jsonObj_.AddField(_itemListSaveKey, itemArr_.print());

        HPlayerPrefs.SetString(_itemListSaveKey, jsonObj_.print());
        HPlayerPrefs.Save();
    }

    // 클라우드 리스트 세이브
    public void ItemSaveByCloud(string pData)
    {
        // Stores pData verbatim. It has to have the nested shape ItemSave writes, because
        // ItemListLoad parses it that way.
        string _itemListSaveKey = "itemdata";
        HPlayerPrefs.SetString(_itemListSaveKey, pData);
        HPlayerPrefs.Save();
    }
    
    public void ItemListLoad() {
        // 아이템 리스트 저장 로드
        string _itemListSaveKey = "itemdata";

        bool hasSave = HPlayerPrefs.HasKey(_itemListSaveKey);

        GameManager GameManager = GameManager.GetInstance;
        // When m_CashData is set, any existing save is ignored and overwritten by ItemSave with
        // the current list values.
        if (GameManager.m_CashData)
        {
            // 새로 생성
            hasSave = false;
        }

        if(hasSave) {
            string jsonStr = HPlayerPrefs.GetString(_itemListSaveKey);

            var jsonObj_ = new JSONObject(jsonStr);
            var dic_ = RPGDefine.JsonToDictionary(jsonObj_);
            // Second parse step: the "itemdata" field holds the array as a JSON string.
            ArrayList itemdata_ = RPGDefine.JsonToArray(new JSONObject(dic_["itemdata"].ToString()) );

            for (int i = 0; i < itemdata_.Count; i++) {
                Dictionary<string, object> itemDic_ = itemdata_[i] as Dictionary<string,object>;

                for (int j = 0; j < m_ItemShopList.Count; j++) {
                    // Saved rows are matched by index. Saved rows with no matching entry are
                    // ignored, and list entries absent from the save keep their resource values.
                    if(RPGDefine.convertObjectToInt(itemDic_["index"].ToString()) == m_ItemShopList[j].Index) {
                        m_ItemShopList[j].DictoItemData(itemDic_);
                    }
                }
            }
        } else {
            // 새로 저장
            ItemSave();
        }
    }

    /// <summary>
    /// Starts a fresh UserData and then restores the three lists. Init has to have filled the lists
    /// first; on empty lists nothing matches, or an empty array is saved.
    /// </summary>
    public void DataLoad() {
        m_UserData = new UserData();

        ItemListLoad();
        CharLoad();
        QuestLoad();
    }

    public void CharSave()
    {
        // Same nested format as ItemSave, under "chardata".
        string _itemListSaveKey = "chardata";

        JSONObject jsonObj_ = new JSONObject();
        JSONObject _questArr = new JSONObject();

        for (int i = 0; i < m_CharDataList.Count; i++)
        {
            JSONObject itemObj_ = new JSONObject();

            itemObj_.AddField("index", m_CharDataList[i].index.ToString());
            itemObj_.AddField("charid", m_CharDataList[i].CharID.ToString());
            itemObj_.AddField("resourcesid", m_CharDataList[i].ResourceID.ToString());
            itemObj_.AddField("namesq", m_CharDataList[i].NameSQ.ToString());
            itemObj_.AddField("buycoin", m_CharDataList[i].BuyCoin.ToString());
            itemObj_.AddField("isbuy", m_CharDataList[i].isBuy.ToString());

            _questArr.Add(itemObj_);
        }

        jsonObj_.AddField(_itemListSaveKey, _questArr.print());

        HPlayerPrefs.SetString(_itemListSaveKey, jsonObj_.print());
        HPlayerPrefs.Save();
    }

    // 클라우드 리스트 세이브
    public void CharSaveByCloud(string pData)
    {
        string _itemListSaveKey = "chardata";
        HPlayerPrefs.SetString(_itemListSaveKey, pData);
        HPlayerPrefs.Save();
    }

    public void CharLoad() {
        string _itemListSaveKey = "chardata";

        // Same flow as ItemListLoad: restore by index unless m_CashData forces a fresh CharSave.
        bool hasSave = HPlayerPrefs.HasKey(_itemListSaveKey);

        GameManager GameManager = GameManager.GetInstance;
        if (GameManager.m_CashData)
        {
            // 새로 생성
            hasSave = false;
        }

        if (hasSave) {
            string jsonStr = HPlayerPrefs.GetString(_itemListSaveKey);

            var jsonObj_ = new JSONObject(jsonStr);
            var dic_ = RPGDefine.JsonToDictionary(jsonObj_);
            ArrayList itemdata_ = RPGDefine.JsonToArray(new JSONObject(dic_["chardata"].ToString()));

            for (int i = 0; i < itemdata_.Count; i++) {
                Dictionary<string, object> itemDic_ = itemdata_[i] as Dictionary<string, object>;

                for (int j = 0; j < m_CharDataList.Count; j++) {
                    if (RPGDefine.convertObjectToInt(itemDic_["index"].ToString()) == m_CharDataList[j].index) {
                        m_CharDataList[j].DictoCharData(itemDic_);
                    }
                }
            }
        } else {
            // 새로 저장
            CharSave();
        }
    }

    public void QuestSave() {
        // Same nested format as ItemSave, under "questdata".
        string _itemListSaveKey = "questdata";

        JSONObject jsonObj_ = new JSONObject();
        JSONObject _questArr = new JSONObject();

        for (int i = 0; i < m_QuestDataList.Count; i++) {
            JSONObject _questObj_ = new JSONObject();

            _questObj_.AddField("index", m_QuestDataList[i].Index.ToString());
            _questObj_.AddField("name", m_QuestDataList[i].Name.ToString());
            _questObj_.AddField("needquest", m_QuestDataList[i].NeedQuest.ToString());
            _questObj_.AddField("namesq", m_QuestDataList[i].NameSQ.ToString());
            _questObj_.AddField("type", m_QuestDataList[i].Type.ToString());
            _questObj_.AddField("value", m_QuestDataList[i].Value.ToString());
            _questObj_.AddField("rewardtype", m_QuestDataList[i].RewardType.ToString());
            _questObj_.AddField("rewardvalue", m_QuestDataList[i].RewardValue.ToString());
            _questObj_.AddField("cleartype", m_QuestDataList[i].ClearType.ToString());
            _questArr.Add(_questObj_);
        }

        jsonObj_.AddField(_itemListSaveKey, _questArr.print());

        HPlayerPrefs.SetString(_itemListSaveKey, jsonObj_.print());
        HPlayerPrefs.Save();
    }
    // 클라우드 리스트 세이브
    public void QuestSaveByCloud(string pData)
    {
        string _itemListSaveKey = "questdata";
        HPlayerPrefs.SetString(_itemListSaveKey, pData);
        HPlayerPrefs.Save();
    }

    public void QuestLoad() {
        string _itemListSaveKey = "questdata";

        // Same flow as ItemListLoad, applied to m_QuestDataList through DictoQuestData.
        bool hasSave = HPlayerPrefs.HasKey(_itemListSaveKey);


        GameManager GameManager = GameManager.GetInstance;
        if(GameManager.m_CashData)
        {
            // 새로 생성
            hasSave = false;
        }

        if (hasSave) {
            // 리스트 불러오기
            string jsonStr = HPlayerPrefs.GetString(_itemListSaveKey);

            var jsonObj_ = new JSONObject(jsonStr);
            var dic_ = RPGDefine.JsonToDictionary(jsonObj_);
            ArrayList itemdata_ = RPGDefine.JsonToArray( new JSONObject(dic_["questdata"].ToString()) );

            for(int i = 0 ; i < itemdata_.Count; i++) {
                Dictionary<string, object> _questDic_ = itemdata_[i] as Dictionary<string, object>;

                for (int j = 0; j < m_QuestDataList.Count; j++) {
                    if (RPGDefine.convertObjectToInt(_questDic_["index"].ToString()) == m_QuestDataList[j].Index) {
                        m_QuestDataList[j].DictoQuestData(_questDic_);
                    }
                }
            }
        } else {
            // 새로 저장
            QuestSave();
        }
    }

    /// <summary>
    /// "NONE" means no prerequisite. Otherwise the result depends on the first quest whose Name
    /// matches: true only if its ClearType is GETREWARD. An unknown name gives false.
    /// </summary>
    public bool QuestCheck(QuestData data_) {
        if(data_.NeedQuest.Equals("NONE")) {
            return true;
        }

        for (int i = 0; i < m_QuestDataList.Count; i++) {
            if(data_.NeedQuest.Equals(m_QuestDataList[i].Name)) {
                return m_QuestDataList[i].ClearType == EnumKind.QuestClearType.GETREWARD;
            }
        }

        return false;
    }

    /// <summary>
    /// Same rule for the shop: the prerequisite entry named by NeedItem has to have isBuy true. An
    /// unknown name gives false.
    /// </summary>
    public bool ItemShopCheck(ItemShopData data_) {
        bool _itemCheck = true;

        if (data_.NeedItem.Equals("NONE")) {
            return true;
        }

        for (int i = 0; i < m_ItemShopList.Count; i++) {
            if (data_.NeedItem.Equals(m_ItemShopList[i].Name)) {
                return m_ItemShopList[i].isBuy == _itemCheck;
            }
        }

        return false;
    }

    /// <summary>
    /// Compares string forms, so index 7 looks for an INDEX whose ToString is "7".
    /// </summary>
    public string GetSheetText(int _index) {
        return GetSheetText(_index.ToString());
    }

    public string GetSheetText(string _index) {
        foreach(Dictionary<string, object> eachDicTemp_ in m_textList) {
            if(eachDicTemp_["INDEX"].ToString().Equals(_index)) {
                // Turns the two-character sequence \n in sheet text into a real newline. A missing
                // index returns null.
                return eachDicTemp_[textType.ToString()].ToString().Replace(@"\n", "\n");
            }
        }

        return null;
    }

    /// <summary>
    /// Unlike the overload above, this keeps scanning and uses the last matching row, leaves \n
    /// sequences untouched, and returns an empty string when nothing matches. Example: "Get [%s1]
    /// gold" with s1_ "50" becomes "Get 50 gold".
    /// </summary>
    public string GetSheetText(string _index, string s1_) {
        string str_ = string.Empty;
        foreach (Dictionary<string, object> eachDicTemp_ in m_textList) {
            if (eachDicTemp_["INDEX"].ToString().Equals(_index)) {
                str_ = eachDicTemp_[textType.ToString()].ToString();
            }
        }

        str_ = str_.Replace("[%s1]", s1_);
        return str_;
    }

    /// <summary>
    /// Only the off methods are called; a true flag triggers no sound call here.
    /// </summary>
    public void SaveOption() {
        PlayerPrefs.SetString("issound", m_IsSound.ToString());
        PlayerPrefs.SetString("isbgm", m_isBgm.ToString());

        // 소리 설정 ON / OFF
        if (!m_IsSound)
        {
            RPGSoundManager.Instance.EffectOff();
        }
        

        if (!m_isBgm) {
            RPGSoundManager.Instance.SoundOff();
        }
        

        PlayerPrefs.Save();
    }

    /// <summary>
    /// index_ is a position in m_CharDataList, not the CharData.index field. When gold is short
    /// nothing changes and CharacterBuyOk is not called. Neither isBuy nor CharSave is touched
    /// here.
    /// </summary>
    public void CharacterBuy(int index_) {
        m_BuyCharCoin = uint.Parse(m_CharDataList[index_].BuyCoin);
        if(m_UserData.m_Gold >= m_BuyCharCoin) {
            m_UserData.m_Gold -= m_BuyCharCoin;
            m_UserData.m_UseGold += m_BuyCharCoin;
            UIManager.GetInstance.m_Main.SetGoldText(m_UserData.m_Gold);
            UIManager.GetInstance.m_Main.CharacterBuyOk();
        }
    }

    /// <summary>
    /// When a stored value exists it is added to m_PlayTime and the sum is written back. Example:
    /// stored "120" and m_PlayTime 30 write "150". Without a stored value, "60" is written and
    /// m_PlayTime is set to 60.
    /// </summary>
    public void PlayTimeSave() {
        bool isSave_ = PlayerPrefs.HasKey("time");
        if(isSave_) {
            string timeStr_ = PlayerPrefs.GetString("time");
            m_PlayTime += long.Parse(timeStr_);

            PlayerPrefs.SetString("time", m_PlayTime.ToString());
            PlayerPrefs.Save();
        }
        else {
            PlayerPrefs.SetString("time", "60");
            m_PlayTime = 60;
        }
    }
}
