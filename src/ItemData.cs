using System.Collections.Generic;
using RPGCommon;

namespace RPG
{
    /// <summary>
    /// An itemdata row: a road item ("coin" or a BONUS letter "b" .. "s") and its weight.
    /// </summary>
    public class ItemData
    {
        public string Name;
        public int Persent;

        public ItemData(object data_)
        {
            Dictionary<string, object> dic_ = data_ as Dictionary<string, object>;
            Name = dic_["Name"].ToString();
            Persent = RPGDefine.convertObjectToInt(dic_["Persent"]);
        }
    }
}
