/*
 * Turns one parsed sheet row, a string-keyed dictionary, into a quest record. The constructor
 * casts the row, and DictoQuestData copies each column into its field. Every column must be
 * present, or the dictionary lookup throws.
 */
using System;
using System.Collections.Generic;
using RPGCommon;

/// <summary>
/// A questdata row. The column names are the keys DataManager.QuestSave writes.
/// </summary>
public class QuestData
{
    public int Index;
    public string Name;
    public string NeedQuest;
    public string NameSQ;
    public string Type;
    public string Value;
    public string RewardType;
    public string RewardValue;
    public EnumKind.QuestClearType ClearType;

    public QuestData(object data_)
    {
        DictoQuestData(data_ as Dictionary<string, object>);
    }

    public void DictoQuestData(Dictionary<string, object> dic_)
    {
        Index = RPGDefine.convertObjectToInt(dic_["index"]);
        Name = dic_["name"].ToString();
        NeedQuest = dic_["needquest"].ToString();
        NameSQ = dic_["namesq"].ToString();
        Type = dic_["type"].ToString();
        Value = dic_["value"].ToString();
        RewardType = dic_["rewardtype"].ToString();
        RewardValue = dic_["rewardvalue"].ToString();
        // Enum.Parse accepts a member name, matched case-sensitively, or a number as text; any
        // other text throws.
        ClearType = (EnumKind.QuestClearType)Enum.Parse(typeof(EnumKind.QuestClearType), dic_["cleartype"].ToString());
    }
}
