// Stand-in for LitJson (not served): JsonData over System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LitJson
{
    public class JsonData
    {
        private JsonNode node;

        public JsonData()
        {
            node = new JsonObject();
        }

        internal JsonData(JsonNode node)
        {
            this.node = node;
        }

        public JsonData this[string key]
        {
            // A missing key gives a wrapper over null in this stub, unlike LitJson, which throws
            // KeyNotFoundException.
            get { return new JsonData(node[key]); }
            set { node[key] = value != null ? JsonNode.Parse(value.ToJson()) : null; }
        }

        public string ToJson()
        {
            return node != null ? node.ToJsonString() : "null";
        }

        public override string ToString()
        {
            return node is JsonValue && node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : ToJson();
        }

        public static implicit operator JsonData(string value) { return new JsonData(JsonValue.Create(value)); }
        public static implicit operator JsonData(int value) { return new JsonData(JsonValue.Create(value)); }
        public static explicit operator string(JsonData data) { return data.node == null ? null : data.node.GetValue<string>(); }
        public static explicit operator int(JsonData data) { return data.node.GetValue<int>(); }
    }
}
