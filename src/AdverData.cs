using System.Collections.Generic;
using RPGCommon;

/// <summary>
/// An Adverdata row: what a game over shows and its weight.
/// </summary>
public class AdverData
{
    public string AdverType;
    public int Rate;

    public AdverData(object data_)
    {
        Dictionary<string, object> dic_ = data_ as Dictionary<string, object>;
        AdverType = dic_["AdverType"].ToString();
        Rate = RPGDefine.convertObjectToInt(dic_["Rate"]);
    }
}
