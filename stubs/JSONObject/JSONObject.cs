// Stand-in for the JSONObject class (the Unity JSON parser the older code uses): parses through
// Newtonsoft.Json. An object keeps its names in keys and its values, in the same order, in list.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    public List<string> keys = new List<string>();
    public List<JSONObject> list = new List<JSONObject>();
    public float n;
    public bool IsNull;

    /// <summary>
    /// Text that is empty or not JSON gives a null object.
    /// </summary>
    public JSONObject(string text) : this(Parse(text))
    {
    }

    private JSONObject(JToken token)
    {
        IsNull = token == null || token.Type == JTokenType.Null;
        if (IsNull) return;
        switch (token.Type)
        {
            case JTokenType.Object:
                foreach (var property in ((JObject) token).Properties())
                {
                    keys.Add(property.Name);
                    list.Add(new JSONObject(property.Value));
                }
                break;
            case JTokenType.Array:
                foreach (var item in token) list.Add(new JSONObject(item));
                break;
            case JTokenType.Integer:
            case JTokenType.Float:
                n = token.Value<float>();
                break;
        }
    }

    private static JToken Parse(string text)
    {
        try
        {
            if (string.IsNullOrEmpty(text)) return null;
            // Strings stay strings: no date parsing.
            return JToken.ReadFrom(new JsonTextReader(new StringReader(text)) {DateParseHandling = DateParseHandling.None});
        }
        catch (JsonReaderException)
        {
            return null;
        }
    }

    public JSONObject GetField(string name)
    {
        var index = keys.IndexOf(name);
        return index < 0 ? null : list[index];
    }
}
