/*
 * Holds one item-shop row, reading each column from a dictionary by its lowercase sheet key; the
 * constructor only hands its argument to DictoItemData, so an existing row can also be refilled in
 * place.
 */
using System.Collections.Generic;
using RPGCommon;

/// <summary>
/// An itemshop row. The column names are the keys DataManager.ItemSave writes, so a saved row is
/// read back the same way.
/// </summary>
public class ItemShopData
{
    public int Index;
    public string Name;
    public string NeedItem;
    public string ItemType;
    public string ItemFunction;
    public string ResourceID;
    public int Price;
    public string ValueType;
    public int ValueCount;
    public string ValueTerms;
    public string NameSQ;
    public string DescSQ;
    public bool isBuy;

    public ItemShopData(object data_)
    {
        // An argument that is not a Dictionary<string, object> becomes null, and the first key
        // lookup then throws NullReferenceException.
        DictoItemData(data_ as Dictionary<string, object>);
    }

    public void DictoItemData(Dictionary<string, object> dic_)
    {
        Index = RPGDefine.convertObjectToInt(dic_["index"]);
        Name = dic_["itemid"].ToString();
        NeedItem = dic_["needitem"].ToString();
        ItemType = dic_["itemtype"].ToString();
        ItemFunction = dic_["itemfunction"].ToString();
        ResourceID = dic_["resourcesid"].ToString();
        // Price comes from the buycoin column, as Name comes from itemid.
        Price = RPGDefine.convertObjectToInt(dic_["buycoin"]);
        ValueType = dic_["valuetype"].ToString();
        ValueCount = RPGDefine.convertObjectToInt(dic_["valuecount"]);
        ValueTerms = dic_["valueterms"].ToString();
        NameSQ = dic_["itemnamesq"].ToString();
        DescSQ = dic_["itemdescsq"].ToString();
        // bool.Parse accepts "true" or "false" in any letter case and throws FormatException on
        // anything else.
        isBuy = bool.Parse(dic_["isbuy"].ToString());
    }
}
