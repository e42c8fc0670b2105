// Stands in for SimpleJSON: a parsed JSON value read by key and index.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }

    public class JSONNode
    {
        readonly JsonNode node;

        public JSONNode(JsonNode node)
        {
            this.node = node;
        }

        // A missing key or index gives an empty node, as SimpleJSON's placeholder does.
        public JSONNode this[string aKey]
        {
            get
            {
                JsonObject obj = node as JsonObject;
                return new JSONNode(obj != null && obj.TryGetPropertyValue(aKey, out JsonNode child) ? child : null);
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                JsonArray array = node as JsonArray;
                return new JSONNode(array != null && aIndex >= 0 && aIndex < array.Count ? array[aIndex] : null);
            }
        }

        public int Count
        {
            get
            {
                if (node is JsonArray array) return array.Count;
                if (node is JsonObject obj) return obj.Count;
                return 0;
            }
        }

        // The text of a plain value (a string without quotes, a number as written); empty for the rest.
        public string Value
        {
            get
            {
                JsonValue value = node as JsonValue;
                if (value == null) return string.Empty;
                return value.TryGetValue(out string text) ? text : value.ToJsonString();
            }
        }

        public int AsInt
        {
            get
            {
                int v;
                return int.TryParse(Value, out v) ? v : 0;
            }
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public override string ToString()
        {
            return node == null ? string.Empty : node.ToJsonString();
        }
    }
}
