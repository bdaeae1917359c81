// Stand-in for Android's org.json (no Android here), with Android's rules, on System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception { public JSONException(string message) : base(message) { } }

    public class JSONObject : Java.Lang.Object
    {
        readonly JsonObject json;
        public JSONObject() => json = new JsonObject();
        public JSONObject(string json) => this.json = Parse(json) as JsonObject ?? throw new JSONException("not a JSON object: " + json);
        internal JSONObject(JsonObject json) => this.json = json;

        internal static JsonNode Parse(string text)
        {
            try { return JsonNode.Parse(text); } catch (JsonException e) { throw new JSONException(e.Message); }
        }

        /// <summary>
        /// Putting a null value stores a JSON null here, while Android's put with a null value
        /// removes the name.
        /// </summary>
        public JSONObject Put(string name, object value) { json[name] = JsonSerializer.SerializeToNode(value); return this; }
        public bool Has(string name) => json.ContainsKey(name);
        JsonNode Get(string name) => json.TryGetPropertyValue(name, out var v) ? v : throw new JSONException("No value for " + name);
        public string GetString(string name) => Text(Get(name));
        public int GetInt(string name) => Int(Get(name), name);
        public JSONArray GetJSONArray(string name) => new JSONArray(Get(name) as JsonArray ?? throw new JSONException(name + " is not a JSONArray"));
        public override string ToString() => json.ToJsonString();

        // A string gives its value; a number, a boolean or null gives its JSON text.
        internal static string Text(JsonNode n) => n is JsonValue v && v.TryGetValue<string>(out var s) ? s : n?.ToJsonString() ?? "null";

        // A number, or a string that holds one, gives the number.
        internal static int Int(JsonNode n, string name) =>
            n is JsonValue v && (v.TryGetValue<int>(out var i) || int.TryParse(Text(n), out i)) ? i : throw new JSONException(name + " is not an int");
    }

    public class JSONArray : Java.Lang.Object
    {
        readonly JsonArray json;
        internal JSONArray(JsonArray json) => this.json = json;
        public int Length() => json.Count;
        JsonNode Get(int index) => index >= 0 && index < json.Count ? json[index] : throw new JSONException("Index " + index + " out of range");
        public string GetString(int index) => JSONObject.Text(Get(index));
        public JSONObject GetJSONObject(int index) => new JSONObject(Get(index) as JsonObject ?? throw new JSONException("not a JSONObject at " + index));
    }
}
