using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace RPGCommon
{
    /// <summary>
    /// Turns JSON into the sheet rows DataManager keeps, and converts cells.
    /// </summary>
    public static class RPGDefine
    {
        // 시트(배열)를 행 목록으로: 각 행은 Dictionary, 숫자는 숫자로 남는다
        public static ArrayList JsonToArray(JSONObject json_)
        {
            ArrayList array_ = new ArrayList();
            foreach (JSONObject each_ in json_.list)
            {
                array_.Add(ToValue(each_));
            }
            return array_;
        }

        public static Dictionary<string, object> JsonToDictionary(JSONObject json_)
        {
            Dictionary<string, object> dic_ = new Dictionary<string, object>();
            for (int i = 0; i < json_.keys.Count; i++)
            {
                dic_[json_.keys[i]] = ToValue(json_.list[i]);
            }
            return dic_;
        }

        // Whole numbers become int, others double.
        static object ToValue(JSONObject json_)
        {
            switch (json_.type)
            {
                case JSONObject.Type.OBJECT: return JsonToDictionary(json_);
                case JSONObject.Type.ARRAY: return JsonToArray(json_);
                case JSONObject.Type.STRING: return json_.str;
                case JSONObject.Type.BOOL: return json_.b;
                case JSONObject.Type.NUMBER:
                    if (json_.n == Math.Floor(json_.n) && Math.Abs(json_.n) <= int.MaxValue) return (int)json_.n;
                    return json_.n;
            }
            return null;
        }

        // A number or a numeric text as int.
        public static int convertObjectToInt(object obj_)
        {
            return Convert.ToInt32(obj_, CultureInfo.InvariantCulture);
        }

        // 길 위 아이템 오브젝트 이름("coin(Clone)")을 itemdata의 Name으로
        public static string ItemObjectNameToSheetName(string name_)
        {
            return name_.Replace("(Clone)", string.Empty).Trim();
        }
    }
}
