// Stand-in for the JSONObject library used by the game's data code: a JSON value with its keys and
// child values. Parsing and printing are handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<string> keys = new List<string>();
    public List<JSONObject> list = new List<JSONObject>();
    public string str;
    public double n;
    public bool b;

    public JSONObject() { }

    public JSONObject(string json) : this(JsonNode.Parse(json)) { }

    JSONObject(JsonNode node)
    {
        if (node is JsonObject obj)
        {
            type = Type.OBJECT;
            foreach (var pair in obj)
            {
                keys.Add(pair.Key);
                list.Add(new JSONObject(pair.Value));
            }
        }
        else if (node is JsonArray array)
        {
            type = Type.ARRAY;
            foreach (JsonNode each in array) list.Add(new JSONObject(each));
        }
        else if (node != null)
        {
            JsonElement value = node.GetValue<JsonElement>();
            switch (value.ValueKind)
            {
                case JsonValueKind.String: type = Type.STRING; str = value.GetString(); break;
                case JsonValueKind.Number: type = Type.NUMBER; n = value.GetDouble(); break;
                case JsonValueKind.True:
                case JsonValueKind.False: type = Type.BOOL; b = value.GetBoolean(); break;
            }
        }
    }

    public void AddField(string name, string value)
    {
        type = Type.OBJECT;
        keys.Add(name);
        list.Add(new JSONObject { type = Type.STRING, str = value });
    }

    public void Add(JSONObject obj)
    {
        type = Type.ARRAY;
        list.Add(obj);
    }

    public string print()
    {
        JsonNode node = ToNode();
        return node == null ? "null" : node.ToJsonString();
    }

    JsonNode ToNode()
    {
        switch (type)
        {
            case Type.OBJECT:
                var obj = new JsonObject();
                for (int i = 0; i < keys.Count; i++) obj[keys[i]] = list[i].ToNode();
                return obj;
            case Type.ARRAY:
                var array = new JsonArray();
                foreach (JSONObject each in list) array.Add(each.ToNode());
                return array;
            case Type.STRING: return JsonValue.Create(str);
            case Type.NUMBER: return JsonValue.Create(n);
            case Type.BOOL: return JsonValue.Create(b);
        }
        return null;
    }
}
