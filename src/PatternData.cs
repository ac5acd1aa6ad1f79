using System.Collections.Generic;
using RPGCommon;

namespace RPG
{
    /// <summary>
    /// A Controlpatten row: ControlRate is both its weight in the draw and the percent of control
    /// blocks it lays.
    /// </summary>
    public class PatternData
    {
        public int Index;
        public int ControlRate;

        public PatternData(object data_)
        {
            Dictionary<string, object> dic_ = data_ as Dictionary<string, object>;
            Index = RPGDefine.convertObjectToInt(dic_["Index"]);
            ControlRate = RPGDefine.convertObjectToInt(dic_["ControlRate"]);
        }
    }
}
