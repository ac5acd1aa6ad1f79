using System.Collections.Generic;
using RPGCommon;

/// <summary>
/// A chardata row. The column names are the keys DataManager.CharSave writes.
/// </summary>
public class CharData
{
    public int index;
    public string CharID;
    public string ResourceID;
    public string NameSQ;
    public string BuyCoin;     // "NONE" or a price
    public bool isBuy;

    public CharData(object data_)
    {
        DictoCharData(data_ as Dictionary<string, object>);
    }

    public void DictoCharData(Dictionary<string, object> dic_)
    {
        index = RPGDefine.convertObjectToInt(dic_["index"]);
        CharID = dic_["charid"].ToString();
        ResourceID = dic_["resourcesid"].ToString();
        NameSQ = dic_["namesq"].ToString();
        BuyCoin = dic_["buycoin"].ToString();
        isBuy = bool.Parse(dic_["isbuy"].ToString());
    }
}
