// Stand-in for the JSONObject library: it hands the parsing on to System.Text.Json.
using System.Text.Json;

public class JSONObject
{
    readonly JsonElement element;

    public JSONObject(string str) { element = JsonDocument.Parse(str).RootElement; }

    JSONObject(JsonElement value) { element = value; }

    public JSONObject GetField(string name)
    {
        JsonElement field;
        return element.TryGetProperty(name, out field) ? new JSONObject(field) : null;
    }

    public override string ToString() { return element.GetRawText(); }
}
