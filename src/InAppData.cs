using System.Collections.Generic;
using RPGCommon;

namespace RPG
{
    /// <summary>
    /// An inapp row: a store product and the coins it gives.
    /// </summary>
    public class InAppData
    {
        public string ProductId;
        public int Coin;
        public string Price;

        public InAppData(object data_)
        {
            Dictionary<string, object> dic_ = data_ as Dictionary<string, object>;
            ProductId = dic_["ProductId"].ToString();
            Coin = RPGDefine.convertObjectToInt(dic_["Coin"]);
            Price = dic_["Price"].ToString();
        }
    }
}
